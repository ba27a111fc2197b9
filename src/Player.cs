/*
 * Moves the player one grid cell per key command, tweening its local position inside a parent that
 * drifts vertically and is wrapped at the board edges. Control picks the move from the current
 * state, SetPlayerMove sets the new goal and tween, and Move times the step and snaps to the goal
 * when it ends. After a win the player is pinned to the player path object instead.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{	
    public enum State { idle, moving, doubleMoving, reversing }
	
    public State state;
    public MovementDir direction;
    public int playerMoveIndex;
	public float elapsed, elapsedLimit;
    public GameObject verticalMover;
	public Vector3 reversePos, targetPos;
	public float speed = 1f;
	public Vector3 dirVector = Vector3.zero;
    	
    void Start()
    {
	    // Units per second needed to cross one cell in the free move time. gridWidth 1 and
	    // freeMoveTime 0.5 give 2.
	    speed = VarMan.i.gridWidth / VarMan.i.freeMoveTime;
		
		targetPos = transform.localPosition;
		
		// Expects the player to sit under a parent. That parent is the object moved vertically and
		// wrapped.
		verticalMover = transform.parent.gameObject;
    }
	
	void Update()
	{		
		if( VarMan.i.gameOver && VarMan.i.gameWin )
		{
			transform.position = VarMan.i.playerPath.transform.position;
			return;
		}
		
		// Counts the move's elapsed time and ends it idle on its cell.
		if( state != State.idle ) Move();
		
		VerticalMove( verticalMover );  
        VarMan.i.CheckEdges( gameObject, verticalMover );
	}
	
	void CheckEdges()
	{
		var areaHeight = 10f;
		var pos = transform.position;
		
		var y = pos.y;
		var x = pos.x;
		
		if( pos.y > areaHeight ) {
			y = pos.y % areaHeight;
		}
		else if( pos.y < 0 ) {
			y = areaHeight - pos.y;		
		}
		
		if( pos.x > areaHeight ) {
			x = pos.x % areaHeight;
		}
		else if( pos.x < 0 ) {
			x = areaHeight - pos.x;		
		}
		
		var newPos = new Vector3( x,y,0 );
		
		var deltaPos = newPos - pos;
		verticalMover.transform.position += deltaPos;
	}
	
	void VerticalMove( GameObject go )
	{
		go.transform.position += VarMan.i.verticalVector * Time.deltaTime * VarMan.i.verticalSpeed;
	}
	
	void Move()
	{
		elapsed += Time.deltaTime;
		
		transform.localPosition += dirVector * Time.deltaTime * speed;
		
		if( elapsed > elapsedLimit )
		{
			state = State.idle;
			SetPlayerMove( MovementDir.stop );
			// Snaps to the cell goal, so any drift left by the per-frame step and the tween ends
			// on the grid.
			transform.localPosition = targetPos;
		}
	}
	
	void SetPlayerMove( MovementDir dir )
	{
        iTween.Stop( gameObject );
        
		elapsed = 0;	//reset elapsed
		direction = dir;
		dirVector = PatternMan.i.MovementDirToV3( direction );
		// Keeps the previous goal. targetPos is built from the old goal, so moves stay on grid
		// cells even when they are cut short.
		reversePos = targetPos;
		targetPos += dirVector * VarMan.i.gridWidth;
			
		var hash = iTween.Hash("position", targetPos, "time", elapsedLimit, "islocal", true, "easetype", VarMan.i.playerEasing );
		iTween.MoveTo( gameObject, hash );
	}
	
    public void Control( MovementDir dir )
    {
	    print( "Player Control, direction: " + dir );
		
	    // Each command resets the move length to freeMoveTime. The reverse branch below then
	    // shortens it.
	    elapsedLimit = VarMan.i.freeMoveTime;
		
	    if( dir == MovementDir.stop )
	    {
	        state = State.idle;
	        SetPlayerMove( dir );
	        return;
	    }
		
        // Only idle and moving change anything. While moving, each branch restarts the move from
        // the current goal with the new direction.
        switch( state )
        {
            case State.idle: 
                state = State.moving;
                SetPlayerMove( dir );
                break;
                
            case State.moving: 
		        //check for double & reverse
		        var isReverse = false;
		        var isDouble = false;

		        if( PatternMan.i.IsOppositeDir( dir, direction ) ){
			        isReverse = true;
		        }
		        if( dir == direction ){
			        isDouble = true;
		        }
		        
		        //reverse
		        if( isReverse )
		        {
			        print("reversing");
			        print( elapsed );
				        
			        // Reversal reuses the time already spent so the return lasts as long as the
			        // partial move.
			        elapsedLimit = elapsed;
			        SetPlayerMove( dir );
		        }
		        //double
		        else if( isDouble ){
			        SetPlayerMove( dir );
		        }				        
		        //new dir
		        else {
			        SetPlayerMove( dir );
		        }		
                break;
            case State.doubleMoving: 
                break;
        }		
    }	
}
