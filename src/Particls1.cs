/*
 * Start configures the ParticleEmitter, and Update watches its particle count to decide when the
 * effect is over.
 */
using UnityEngine;

public class Particls1 : MonoBehaviour {

    public float ENELGYS;
    private float ENELGYS_SP;
    private int flag;
    private void Start()
    {
        if( ENELGYS == 0f ) ENELGYS = 150;
        this.flag = 0;
        GetComponent<ParticleEmitter>().emit = true;
        GetComponent<ParticleEmitter>().maxEmission = ENELGYS;
    }
    
    private void Update()
    {
        // Flag only moves from 0 to 1, so an empty emitter before the first particle spawns is not
        // treated as finished.
        if (GetComponent<ParticleEmitter>().particleCount != 0) this.flag = 1;
        if (GetComponent<ParticleEmitter>().particleCount == 0 && this.flag == 1)
        {
            GetComponent<ParticleEmitter>().emit = false;
            Destroy(gameObject);
        }
    }
}
