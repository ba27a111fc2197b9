/*
 * Holds the shared tuning values and scene references, reached through the i property, and
 * supplies the vertical drift and edge wrapping used by the player and actors. The first instance
 * is kept across scene loads. Later ones hand over their player and path and are destroyed, so
 * changed speeds carry into the next level.
 */
using UnityEngine;

public enum HorizontalPosition { left, right }
public enum MovementDir { stop, left, right, up, down }

public class VarMan : MonoBehaviour 
{	
	// This defines a static instance property that attempts to find the variable manager object in the scene and
	// returns it when i is called.
	static VarMan _instance;
	/// <summary>
	/// Falls back to a scene search when read before any Awake has run.
	/// </summary>
	public static VarMan i 
	{
	    get 
	    {
	        if ( _instance == null ) 
	        {
	            _instance = FindObjectOfType<VarMan>();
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
			// A new level: the kept manager takes its pieces and plays it, keeping the speeds.
			_instance.player = player;
			_instance.playerPath = playerPath;
			// Clears the game-over flag so edge wrapping and the new level's score loop run again.
			_instance.gameOver = false;
			Destroy( gameObject );
		}
	}

	///////////// Resources /////////////	
	
	public GameObject pathPrefab;
	public AudioSource track;
	
	[Header( "Player" )]
	public Player player;
	public GameObject playerPath;
	public Texture runningTexture; 
	public Texture stunnedTexture;
	
	[Header( "Animation" )]
	public bool gameOver;
	public bool gameWin;
	
	[Header( "Board" )]	
	public int boardWidth = 10;
	public int boardHeight = 10;
	
	[Header( "Grid" )]
	public float gridWidth = 1f;

	[Header( "Movement" )]
	public float verticalSpeed = 2f;
	public float freeMoveTime = 0.5f;
	public float returnPathSpeed = 1f;
	
	[Header( "Easing" )]
	public iTween.EaseType playerEasing = iTween.EaseType.easeInOutBack;
	public iTween.EaseType actorEasing = iTween.EaseType.easeInOutBack;	
    	
	[Header( "Other" )]
	public float stunLimit = 1;
	
	[Header( "Animation" )]
	public bool randomStartIndex = true;
	
	public Vector3 verticalVector = new Vector3( 0f, 1f, 0f );

	///////////// Methods /////////////
	
    public void VerticalMove( GameObject go )
	{
		go.transform.position += i.verticalVector * Time.deltaTime * verticalSpeed;
	}
	
	/// <summary>
	/// Measures go but moves affectedGo by the wrap offset, so a whole parent group can be wrapped
	/// by one child's position. With boardHeight 10, y 12 wraps to 2 and y −1 wraps to 9. z is
	/// forced to 0.
	/// </summary>
	public void CheckEdges( GameObject go, GameObject affectedGo )
	{
	    // After a loss nothing is wrapped any more.
	    if( gameOver && !gameWin ) return;
	    
		var pos = go.transform.position;
		
		var y = pos.y;
		var x = pos.x;
		
		if( pos.y > boardHeight ) {
			y = pos.y % boardHeight;
		}
		else if( pos.y < 0 ) {
			y = boardHeight + pos.y;		
		}
		
		if( pos.x > boardWidth ) {
			x = pos.x % boardWidth;
		}
		else if( pos.x < 0 ) {
			x = boardWidth + pos.x;		
		}
		
		var newPos = new Vector3( x,y,0 );
		
		var deltaPos = newPos - pos;
		
		affectedGo.transform.position += deltaPos;
	}
}
