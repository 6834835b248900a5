/*
 * Destroys its own game object, at the end of the current frame, when Destroy is called.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    private void Start()
    {
    }

    public void Destroy()
    {
        Object.Destroy(gameObject);
    }
}
