/*
 * Plays the background track by hand: Update restarts BgSource each time it stops. After three
 * plays it swaps to the next of the first three BgClips and waits ten seconds before starting it.
 * Other scripts reach the sources through the static instance set in Awake.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource TransitionSource;
    public AudioSource ButtonSource;
    public AudioSource DeadSource;
    public AudioSource CollectKeySource;
    public AudioSource ShowKeySource;
    public AudioSource GravityChangeSource;
    public AudioSource GiftSource;
    public AudioSource BgSource;
    public AudioSource DoorOpenSource;

    public AudioClip[] BgClips;

    private int playedCount; 
    private int index;
    private float delayTime;

    static SoundManager mInstance;
    public static SoundManager instance
    {
        get
        {
            return mInstance;
        }
    }
    void Awake()
    {
        mInstance = this;
    }
    
    void Update()
    {   
        if(delayTime>0){
            delayTime -= Time.deltaTime;
        }else if(delayTime<=0){
            delayTime = 0;
        }
        if(!BgSource.isPlaying&&delayTime==0){
            // index cycles 1, 2, 0, so BgClips needs at least three entries.
            if(playedCount==3){
                if(index<2){
                    index++;
                }else{
                    index = 0;
                }
                BgSource.clip = BgClips[index];
                playedCount = 0;
                delayTime = 10;
            }else{
                BgSource.Play();
                playedCount++;
            }
        }
    }
    
}
