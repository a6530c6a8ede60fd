using UnityEngine;

public class rotating_item : MonoBehaviour
{

    private float x;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Turns 30 degrees per second about the local Y axis, one turn every 12 seconds. It stops
        // while timeScale is 0.
        transform.Rotate(new Vector3(0, Time.deltaTime * 30f, 0));
    }
}
