/*
 * Fills the board with randomly chosen card prefabs from objectList, placed at random positions
 * and parented to this object so that their count can be read from its child list. Start creates
 * 80 cards, and Spawn adds 25 more when called.
 */
using UnityEngine;

public class SpawnEngine : MonoBehaviour
{
    public Transform[] objectList;
    // Start is called before the first frame update
    void Start()
    {
        for(int x = 0; x < 80; x++)
        {
            
            // Random.Range with integer arguments excludes the upper bound, so the index always
            // falls within objectList.
            int randomIndex = Random.Range(0,objectList.Length);
            // x is drawn from -1.85 to 1.85 and z from -2 to 2, with y in the span between 3.8 and
            // -2.8.
            Transform box = Instantiate(objectList[randomIndex], new Vector3(Random.Range(-1.85f, 1.85f), Random.Range(3.8f,-2.8f), Random.Range(-2f,2f)) , Quaternion.identity);
            box.transform.parent = transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Spawn()
    {
        for(int x = 0; x < 25; x++)
        {
            int randomIndex = Random.Range(0,objectList.Length);
            Transform box = Instantiate(objectList[randomIndex], new Vector3(Random.Range(-1.85f, 1.85f), Random.Range(3.8f,-2.8f), Random.Range(-2f,2f)) , Quaternion.identity);
            box.transform.parent = transform;
        }

    }


}
