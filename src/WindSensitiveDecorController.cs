/*
 * Sways decor about the z axis with a random phase per object. Each frame the angle is the start
 * angle plus range×3 degrees times a sine whose rate is amplitude×3.
 */
using UnityEngine;

public class WindSensitiveDecorController : MonoBehaviour
{
    public float amplitude = 1.0f;
    public float range = 1.0f;
    
    private float baseRotation;
    private float time;
    
    void Start()
    {
        this.time = Random.Range(0f, 10f);
        // A quaternion's z is sin(angle/2), so doubling it matches the angle only for small tilts.
        this.baseRotation = transform.rotation.z * Mathf.Rad2Deg * 2;
    }
    
    void Update()
    {
        this.time += Time.deltaTime;
        
        float delta = this.baseRotation + Mathf.Sin(this.time * this.amplitude * 3) * this.range * 3;
        
        transform.rotation = Quaternion.AngleAxis(delta, Vector3.forward);
    }
}
