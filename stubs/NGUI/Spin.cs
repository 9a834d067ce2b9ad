// Stand-in for NGUI 2.x's example script Spin: turns its object at a steady rate.
using UnityEngine;

public class Spin : MonoBehaviour
{
    public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

    void Update()
    {
        transform.localEulerAngles += rotationsPerSecond * (Time.deltaTime * 360f);
    }
}
