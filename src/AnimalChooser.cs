using UnityEngine;

/** Class used for choosing a random animal already defined  */
public class AnimalChooser : MonoBehaviour
{
    public GameObject[] animals;
    
    // Start is called before the first frame update
    void Start()
    {
        // Random.Range with ints excludes the upper bound, so every entry can be picked; an empty
        // array throws here.
        Instantiate(animals[Random.Range(0, animals.Length)], gameObject.transform.position, Quaternion.identity);
        // The chooser only spawns one animal and then removes itself.
        Destroy(gameObject);
    }

}
