using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DownEngine : MonoBehaviour
{
    public float verticalSpeed = 1.0f;
    public bool isChecked;
    public bool canMove;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // canMove is set by ClickEngine when this card is part of a match.
        if(canMove)
        {
            // Moves one unit per frame, so flight speed depends on frame rate.
            transform.position += Vector3.up;
            // While moving, each frame queues another one-second delete.
            StartCoroutine(tryDelete());
        }
        
    }

    IEnumerator tryDelete()
    {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
}
