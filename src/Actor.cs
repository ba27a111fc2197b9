/*
 * Moves a non-player piece along a repeating list of grid steps: an invisible path object is
 * tweened one cell at a time and the actor follows it. The actor and its path share a generated
 * parent that drifts vertically each frame and is wrapped at the board edges. A collision stuns
 * the actor and knocks it off the path. After the stun it travels back to the path and is pinned
 * to it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Actor : MonoBehaviour 
{
    public enum State { player, onPath, outPath, stunned }
	
	public int patternIndex;
	public GameObject path;	
	public float pathTickElapsed;
	public GameObject verticalMover;
	/// <summary>
	/// Starts on the path, so Update copies the path's position from the first frame.
	/// </summary>
	public State state = State.onPath;
	float stunElapsed;	
	
	[Header( "Pattern" )]
	public List<MovementDir> pattern;
	public Vector3 pathMovementDir = Vector3.zero;
	public Vector3 targetPos = Vector3.zero;		
	
	/// <summary>
	/// Builds the hierarchy parent → actor and path, so moving the parent carries both, then starts
	/// the step chain with one Tick.
	/// </summary>
	void Start()
	{
		//create vertical parent
		verticalMover = new GameObject( "VerticalMover - " + name );
		verticalMover.transform.parent = transform.parent;
		transform.parent = verticalMover.transform;
		
		//create path
		path = (GameObject)Instantiate( VarMan.i.pathPrefab, transform.position, Quaternion.identity );
		path.name = "Path - " + name;
		path.transform.parent = verticalMover.transform;
		
		// Read after reparenting, so it is the local position in the new parent, the same space
		// the path tween uses with islocal.
		targetPos = transform.localPosition;		
		
		Tick();			
	}
	
	void Update()
	{
		pathTickElapsed += Time.deltaTime;
		
        if( state == State.onPath )
        {          
			//Actor
			transform.position = path.transform.position;	
		}
        else if( state == State.outPath )
        {
            //return to path            
            var step = VarMan.i.returnPathSpeed * Time.deltaTime;
            transform.position = Vector3.MoveTowards( transform.position, path.transform.position, step );            
            
            // Within 0.1 units the actor rejoins the path and is copied onto it again every frame.
            if( Vector3.Distance( transform.position, path.transform.position ) < 0.1f )
            {
                state = State.onPath;
            }
        }
        else if( state == State.stunned )
        {
			stunElapsed += Time.deltaTime;
			if( stunElapsed > VarMan.i.stunLimit )
			{
				// Clears the knockback velocity before the return trip, which MoveTowards drives
				// instead.
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				state = State.outPath;
				GetComponent<Renderer>().material.mainTexture = VarMan.i.runningTexture;
			}
        }		
	}
	
	void LateUpdate()
	{
		// A free actor is wrapped on its own. The shared parent is then wrapped by the path's
		// position, which carries the actor along too.
		if( state != State.onPath )
		{
			VarMan.i.CheckEdges( gameObject, gameObject );
		}
		VarMan.i.VerticalMove( verticalMover );
		VarMan.i.CheckEdges( path, verticalMover );
	}
	
	void OnCollisionEnter( Collision collision )
	{		
        foreach( ContactPoint contact in collision.contacts ) 
        {
            Debug.DrawRay( contact.point, contact.normal * 2, Color.white, 1 );
            
			// Runs once per contact, so a hit with several contact points adds the 225 force
			// several times and restarts the stun timer.
			Stun();
            GetComponent<Rigidbody>().AddForce( contact.normal * 225 );
        }
	}
	
	void Stun()
	{
		GetComponent<Renderer>().material.mainTexture = VarMan.i.stunnedTexture;		
        state = State.stunned;
		stunElapsed = 0;
	}
	
	void GoBackEnd()
	{
		state = State.onPath;	
	}
	
    ////////////// pattern //////////////    

	public void Tick()
	{	    
	    // Called from Start and then by each finished path tween through oncomplete. With three
	    // entries the index runs 0, 1, 2, 0.
	    SetPattern( pattern[patternIndex] );
	    
	    patternIndex ++;
	    if( patternIndex > pattern.Count - 1 ) patternIndex = 0;
	}
	
	void SetPattern( MovementDir dir )
	{		
	    // A stop entry starts no tween, so nothing calls Tick again and the path stays where it
	    // is.
	    if( dir == MovementDir.stop ) return;

        iTween.Stop( gameObject );

		Vector3 dirVector = PatternMan.i.MovementDirToV3( dir ); 
        // The goal grows from the previous goal, not from the path's current spot, so a stopped
        // tween still aims at grid cells. For example, two rights with gridWidth 1 from x 0 give
        // 2.
        targetPos += dirVector * VarMan.i.gridWidth;         
            
        Hashtable hash = iTween.Hash("position", targetPos, "time", VarMan.i.freeMoveTime, "islocal", true, "easetype", VarMan.i.actorEasing, 
            "oncomplete", "Tick", "oncompletetarget", gameObject );
        iTween.MoveTo( path, hash );                
    }	    
}
