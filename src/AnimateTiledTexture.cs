/*
 * Plays a sprite-sheet animation by shifting the shared material's texture offset through a
 * columns × rows grid at a fixed frame rate, looping forever in a coroutine.
 */
using UnityEngine;
using System.Collections;  
  
class AnimateTiledTexture : MonoBehaviour {  
  
	int index;
  public int columns = 2;  
  public int rows = 2;  
  public float framesPerSecond = 10f;  
  public Vector2 size = Vector2.zero; 
  
    void Start() 
    {
        if( VarMan.i.randomStartIndex ) index = Random.Range( 0, columns * rows );
        SetSize();
    }
    
    public void RestartAnimation()
    {
        StopAllCoroutines();
        index = 0;
        SetSize();
    }
    
    void SetSize()
    {  
        if( size == Vector2.zero ) size = new Vector2( 1.0f / columns, 1.0f / rows ); 
        
        GetComponent<Renderer>().sharedMaterial.SetTextureScale( "_MainTex", size );  
        StartCoroutine(UpdateTiling());  
        
    }
  
  IEnumerator UpdateTiling() {  
    while (true) {  
      // Incremented before use, so after a restart at 0 the first frame shown is 1.
      index ++; 
     
      if( index >= rows * columns ) 
      {
        index = 0;
      } 
       
      // x is the column fraction and y the row fraction. With 2 columns and 2 rows, index 3 gives
      // (1.5 − 1, 1/2) = (0.5, 0.5).
      Vector2 offset = new Vector2( (float)index / columns - index / columns, (float)( index / columns ) / rows ); 

      GetComponent<Renderer>().sharedMaterial.mainTextureOffset = offset;  
      yield return new WaitForSeconds( 1 / framesPerSecond );  
    }  
  }  
}  
