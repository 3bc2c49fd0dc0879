/*
 * Same as SpawnEngine but with a smaller opening board: Start and Spawn each place 25 random card
 * prefabs from objectList at random positions under this object.
 */
using UnityEngine;

public class SpawnEngine1 : MonoBehaviour
{
    public Transform[] objectList;
    // Start is called before the first frame update
    void Start()
    {
        for(int x = 0; x < 25; x++)
        {

            int randomIndex = Random.Range(0,objectList.Length);
            // Parenting each card here lets other code count the remaining cards through this
            // object's children.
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
