/*
 * A collectible power-up that spins, times out and applies its effect to the player. Update counts
 * down a 15-second lifetime, rotates two child models, and blinks their renderers during the last
 * 3 seconds. A player touch plays the pickup sound, calls the Player start method that matches
 * BuffType, and destroys the object. While enabled it also listens to the player's
 * ClearScreenEvent, so a screen clear removes it too.
 */
using UnityEngine;

public class BuffTrigger : MonoBehaviour
{

    public BuffType BuffType;

    public GameObject _sphereGo;
    public GameObject _buffModeGo;

    //数秒后销毁自身
    float timer = 15f;

    /// <summary>
    /// Set when the lifetime runs out, so any later Update call returns at once instead of counting
    /// down again.
    /// </summary>
    private bool isTrigger = false;

    /// <summary>
    /// Grows only during the last 3 seconds and sets the blink phase.
    /// </summary>
    float _flickerTime = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isTrigger)
        {
            return;
        }

        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            isTrigger = true;
            Destroy(gameObject);
        }

        _sphereGo.transform.localEulerAngles += Vector3.down * 90 * Time.deltaTime;
        _buffModeGo.transform.localEulerAngles += Vector3.up * 60 * Time.deltaTime;

        if (timer <= 3f)
        {
            _flickerTime += Time.deltaTime;            
            // The blink cycle is 0.3 s long: hidden while the phase is at most 0.1, shown while it
            // is above 0.1. At 0.35 s the phase is 0.05, so the models are hidden; at 0.5 s it is
            // 0.2, so they are shown.
            if (_flickerTime % 0.3f > 0.1f)
            {
                _buffModeGo.GetComponent<MeshRenderer>().enabled = true;
                _sphereGo.GetComponent<MeshRenderer>().enabled = true;
                
            }
            else 
            {
                _buffModeGo.GetComponent<MeshRenderer>().enabled = false;
                _sphereGo.GetComponent<MeshRenderer>().enabled = false;
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        //赋予玩家buff
        if(other.gameObject.layer == Layer.player)
        {
            SoundSys.Instance.PlaySoundByType(SoundType.eatBuff);

            switch( this.BuffType)
            {
                case BuffType.doubleBullet:
                    Player.Instance.StartDoubleBulletNum();
                    break;
                case BuffType.addFirePower:
                    Player.Instance.StartAddFirepower();
                    break;
                case BuffType.weakenVirus:
                    Player.Instance.StartVirusWeaken();
                    break;
                case BuffType.increaseVirus:
                    Player.Instance.StartVirusIncreaseSpeed();
                    break;
                case BuffType.moreCoin:
                    Player.Instance.StartMoreCoin();
                    break;
                default:
                    break;
            }

            // The buff is destroyed on any player contact, even when BuffType matches no case and
            // grants nothing.
            Destroy(gameObject);
        }

    }

    void DestorySelf()
    {
        Destroy(gameObject);
    }

    void OnEnable()
    {
        // Subscribes here and unsubscribes in OnDisable, so a destroyed buff is no longer called
        // by the event. Player.Instance must exist when this object is enabled.
        Player.Instance.ClearScreenEvent += DestorySelf;
    }

    void OnDisable()
    {
        Player.Instance.ClearScreenEvent -= DestorySelf;
    }

}
