/*
 * Holds three audio source references and counts seconds since it started.
 */
using UnityEngine;

public class AudioMan : MonoBehaviour 
{
    public AudioSource audio1, audio2, audio3;
    
    public float elapsed;
   
    void Update()
    {
        elapsed += Time.deltaTime;
    }
}
