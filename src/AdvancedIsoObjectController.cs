using UnityEngine;

/// <summary>
/// Start reads IsoCollider.ghost, so the component is required. Movement is applied to the ghost,
/// not to this transform.
/// </summary>
[RequireComponent(typeof(IsoCollider))]
public class AdvancedIsoObjectController : MonoBehaviour
{
    //移動速度
    public float speed = 5.0f;
    public float jumpspeed = 0.1f;

    //使用 Ghost
    private Transform ghostObject;

    //------------------------------------------------------
    //------------------------------------------------------

    // Use this for initialization
    void Start()
    {
        //抓到 IsoCollicer 的 Ghost 
        ghostObject = gameObject.GetComponent<IsoCollider>().ghost.transform;
    }

    // Update is called once per frame
    void Update()
    {
        //實際位移的 Transform 是 Ghost
        ghostObject.Translate(new Vector3(Input.GetAxis("Vertical"), 0, Input.GetAxis("Horizontal") * -1) * speed * Time.deltaTime);

        if (Input.GetKeyDown(KeyCode.Space))
        {
            // The ghost needs a Rigidbody. Impulse mode applies jumpspeed once per key press,
            // independent of frame time.
            ghostObject.GetComponent<Rigidbody>().AddForce(Vector3.up * jumpspeed, ForceMode.Impulse);
        }
    }
}
