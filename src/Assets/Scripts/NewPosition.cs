using UnityEngine;

public class NewPosition : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Shifts 7165 units along local -z, once at start.
        transform.Translate(0, 0, -7165);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
