/*
 * Shakes the object around its starting local position. Shake sets the intensity and decay. Each
 * Update then offsets the position by a random point inside a sphere of that radius and lowers the
 * intensity by the decay. With the defaults 3 and 0.2, a shake lasts about 15 frames.
 */
using UnityEngine;

public class TransformShake : MonoBehaviour
{

    public float _decay = 0.2f;
    public float _intensity = 3f;

    private Vector3 originPosition;
    private float shake_decay;
    private float shake_intensity;


    void Start()
    {
        // The rest position is captured once, so every offset is taken from where the object was
        // at Start.
        originPosition = transform.localPosition;
    }


    void Update()
    {

        if (shake_intensity > 0)
        {
            transform.localPosition = originPosition + Random.insideUnitSphere * shake_intensity;
            shake_intensity -= shake_decay;
        }


    }



    public void Shake()
    {
        // Calling Shake again during a shake restarts it at full intensity.
        shake_intensity = _intensity;
        shake_decay = _decay;
    }
}
