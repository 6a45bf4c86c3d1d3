using UnityEngine;
using UnityEngine.SceneManagement;

public class Reset : MonoBehaviour
{
    public float LooseAt;
    // Update is called once per frame
    void Update()
    {
        // Reloads build index 1 each frame the object is at or below LooseAt.
        if(transform.position.y <= LooseAt)
        {
            SceneManager.LoadScene(1);
        }
    }
}
