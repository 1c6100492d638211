/*
 * Keeps virus and buff objects inside the play area by reacting when they enter a boundary trigger
 * marked with a BoundaryType. The side walls send the object back inward and downward at the
 * spawner's current virusSpeed. The top wall turns back only objects that are still rising. The
 * bottom wall moves the object back up above the field instead of letting it leave.
 */
using UnityEngine;

public class BoundaryTrigger : MonoBehaviour
{
    public BoundaryType type;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 防止病毒出界
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {

        // Objects on any other layer pass through untouched.
        if (other.gameObject.layer == Layer.Virus || other.gameObject.layer == Layer.Buff)
        {
            // The entering object must carry a Rigidbody; its velocity is overwritten, not added
            // to.
            Rigidbody rigidbody = other.GetComponent<Rigidbody>();

            switch (type)
            {
                case BoundaryType.Left:                    
                    // The direction (1, -0.5, 0) is not normalized, so the speed is about 1.118
                    // times virusSpeed; virusSpeed 4 gives a magnitude of about 4.47.
                    rigidbody.velocity = new Vector3(1, -0.5f, 0) * VirusSpawner.Instance.virusSpeed;
                    
                    break;
                case BoundaryType.Right:
                    rigidbody.velocity = new Vector3(-1, -0.5f, 0) * VirusSpawner.Instance.virusSpeed;

                    break;
                case BoundaryType.Top:
                    // An object that is already falling when it touches the top keeps its
                    // velocity.
                    if (other.GetComponent<Rigidbody>().velocity.y > 0)
                    {
                        rigidbody.velocity = new Vector3(-1, -1, 0) * VirusSpawner.Instance.virusSpeed;
                    }
                    break;
                case BoundaryType.Down:
                                        
                    Vector3 newPos = other.gameObject.transform.position;
                    // Only y changes, so x, z and the current velocity carry over and the object
                    // falls back in from above.
                    newPos.y = 15;
                    other.gameObject.transform.position = newPos;

                    break;

                default:
                    break;
            }
        }
    }
}
