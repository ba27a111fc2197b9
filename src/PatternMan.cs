using UnityEngine;

public class PatternMan : MonoBehaviour 
{
	// This defines a static instance property that attempts to find the pattern manager object in the scene and
	// returns it when i is called.
	static PatternMan _instance;
	public static PatternMan i 
	{
	    get 
	    {
	        // Same lazy lookup as the other managers; fails with an exception if no PatternMan is
	        // in the scene.
	        if ( _instance == null ) 
	        {
	            _instance = FindObjectOfType<PatternMan>();
	            DontDestroyOnLoad( _instance.gameObject );
	        }
	
	        return _instance;
	    }
	}

	void Awake()
	{
		if ( _instance == null )
		{
			_instance = this;
			DontDestroyOnLoad( this );
		}
		else if ( this != _instance ) 
		{
			Destroy( gameObject );
		}
	}
	
	///////////// vars /////////////
		
	public int[] samplePattern = new int[]{ 0, 1, 2, 4 };
	
	/// <summary>
	/// Order must match MovementDirToV3: left, right, up, down.
	/// </summary>
	public Vector3[] moveVectors = new Vector3[]{ new Vector3( -1f, 0f ), new Vector3( 1f, 0f ), new Vector3( 0f, 1f ), new Vector3( 0f, -1f ) };
	
	///////////// methods /////////////
	
	public Vector3 MovementDirToV3( MovementDir dir )
	{
		switch( dir )
		{
			case MovementDir.stop: return Vector3.zero;
			case MovementDir.left: return moveVectors[ 0 ];
			case MovementDir.right: return moveVectors[ 1 ];
			case MovementDir.up: return moveVectors[ 2 ];
			case MovementDir.down: return moveVectors[ 3 ];
			default: 
				print( "Incorrect direction." );
				return Vector3.zero;
		}	
	}
	
    public bool IsOppositeDir( MovementDir dir1, MovementDir dir2 )
    {
	    // Left and right, up and down; stop is opposite to nothing.
	    return ( dir1 == MovementDir.left && dir2 == MovementDir.right ) || ( dir1 == MovementDir.right && dir2 == MovementDir.left )
	        || ( dir1 == MovementDir.up && dir2 == MovementDir.down ) || ( dir1 == MovementDir.down && dir2 == MovementDir.up );
    }
}
