/*
 * Spawns a random hurdle each time a timer, advanced by frame time times speedOfwave, reaches
 * hurdleGap. Each hurdle is placed at a random x and y within the limits and destroyed after 20
 * seconds.
 */
using UnityEngine;

public class WaveManager : MonoBehaviour
{
    public Vector2 generateLimitsX;
    public Vector2 generateLimitsY;
    public GameObject[] hurdles;
    public float speedOfwave = 1f;
    public float hurdleGap = 2;
    private float t;
    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        // With hurdleGap 2, a speedOfwave of 1 spawns a hurdle every 2 seconds and a speedOfwave
        // of 2 spawns one every second.
        t += Time.deltaTime * speedOfwave;
        if (t >= hurdleGap)
        {
            t = 0;
            GameObject newHurdle = Instantiate(hurdles[Random.Range(0, hurdles.Length)]);
            newHurdle.transform.position = new Vector3(Random.Range(generateLimitsX.x, generateLimitsX.y), Random.Range(generateLimitsY.x, generateLimitsY.y), newHurdle.transform.position.z);
            Destroy(newHurdle.gameObject,20f);
        }
    }
}
