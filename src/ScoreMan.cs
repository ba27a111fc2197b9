/*
 * Scores the player each frame by how close they stay to the player path. A win or loss threshold
 * ends the game and changes the shared speeds and music pitch to match the outcome.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreMan : MonoBehaviour 
{	
	public Text scoreText;
	float score;
	public float scoreMax = 100f;
	public float scoreMin = -100f;
	public float optimumDistance = 5f;	
	public float scoreMultiplier = 1f;
   	
	void Start()
	{
	    StartCoroutine( CheckScore() );
	}
	
	IEnumerator CheckScore()
	{        
        while( !VarMan.i.gameOver )
        {
            var dist = Vector3.Distance( VarMan.i.player.transform.position, VarMan.i.playerPath.transform.position );
            
            print( "score dist: " + dist );
            
            // Being closer than optimumDistance adds to the score and being farther subtracts. At
            // distance 3 with optimum 5 and multiplier 1, the score rises by 2 per second.
            float scoreDif = optimumDistance - dist;            
            score += scoreDif * Time.deltaTime *  scoreMultiplier;
            scoreText.text = score.ToString();
            
            if( score <= scoreMin ) 
            {
                VarMan.i.gameOver = true;
                VarMan.i.gameWin = false;
                scoreText.text = ":(  Press 'Space' to try again!";
                VarMan.i.verticalSpeed *= 0.4f;
                VarMan.i.freeMoveTime *= 2;
                VarMan.i.track.pitch *= 0.5f;
            }
            else if( score >= scoreMax ) 
            {
                VarMan.i.gameOver = true;
                VarMan.i.gameWin = true;
                scoreText.text = ":))  Press 'Space' to win again!";
                VarMan.i.verticalSpeed *= 2f;
                VarMan.i.freeMoveTime *= 0.5f;
                VarMan.i.track.pitch *= 2f;
            }
            
            print( "score: " + score );
           // Waits one frame. The loop ends once gameOver is set, so the score then stops
           // changing.
           yield return 0;
        }
	}	
}
