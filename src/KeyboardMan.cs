using UnityEngine;

public class KeyboardMan : MonoBehaviour 
{	
	// This defines a static instance property that attempts to find the keyboard manager object in the scene and
	// returns it when i is called.
	static KeyboardMan _instance;
	public static KeyboardMan i 
	{
	    get 
	    {
	        // Falls back to a scene search when accessed before Awake; throws if none exists.
	        if ( _instance == null ) 
	        {
	            _instance = FindObjectOfType<KeyboardMan>();
	            DontDestroyOnLoad( _instance.gameObject );
	        }
	
	        return _instance;
	    }
	}

	void Awake()
	{
		if ( _instance == null ) {
			_instance = this;
			DontDestroyOnLoad( this );
		}
		else if ( this != _instance ) {
			Destroy( gameObject );
		}
	}

    void Start()
    {
    }
	
	void Update()
	{			
		// Keys act on release, one grid step per press.
		if( Input.GetKeyUp( "a" ) )
		{
			VarMan.i.player.Control( MovementDir.left );
		}        
		
		if( Input.GetKeyUp( "d" ) )
		{
			VarMan.i.player.Control( MovementDir.right );
		}
				
		if( Input.GetKeyUp( "w" ) )
		{
			VarMan.i.player.Control( MovementDir.up );
		}
		
		if( Input.GetKeyUp( "s" ) )
		{
			VarMan.i.player.Control( MovementDir.down );
		}
		
		if( Input.GetKeyUp( "r" ) || Input.GetKeyUp( "space" ) )
		{
			// Upper bound is exclusive: loads scene 1, 2 or 3, never scene 0.
			int level = Random.Range( 1, 4 );
			Application.LoadLevel( level );
		}
	}
}
