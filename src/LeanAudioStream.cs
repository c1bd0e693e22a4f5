/*
 * Serves samples from a float array to audio read callbacks, keeping one read cursor that the
 * set-position callback moves.
 */
using UnityEngine;
 
public class LeanAudioStream {
    public int position = 0;
    public AudioClip audioClip;
    public float[] audioArr;
 
    public LeanAudioStream(float[] audioArr){
        this.audioArr = audioArr;
    }
 
    /// <summary>
    /// Fills the whole buffer from the current cursor and advances the cursor by data.Length, so
    /// the next read continues where this one stopped.
    /// </summary>
    public void OnAudioRead(float[] data){
        for(int i = 0; i < data.Length;i++){
            data[i] = audioArr[position];
            position++;
        }
    }
 
    public void OnAudioSetPosition(int newPosition){
        position = newPosition;
    }
}
