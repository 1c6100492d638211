/*
 * Destroys its GameObject once more than SecondsToDie seconds of scaled frame time have passed
 * since Start.
 */
using UnityEngine;

public class DieTimer : MonoBehaviour {

    private float m_fTimer;
    public float SecondsToDie = 10f;

    void OnEnable()
    {
       
    }
    void OnDisable()
    {
        
    }
    void DestorySelf()
    {
        Destroy(this.gameObject);
    }

    void Start()
    {
        m_fTimer = 0;
    }
	
	void Update () 
    {
        m_fTimer += Time.deltaTime;
        if (m_fTimer > SecondsToDie)
            Destroy(this.gameObject);
	}
}
