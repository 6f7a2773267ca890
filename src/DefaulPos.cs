/*
 * Saves the object's starting world position and restores it on request or when disabled.
 */
using UnityEngine;

public class DefaulPos : MonoBehaviour
{
    Vector3 defaultPos;
    private void Start()
    {
        defaultPos = transform.position;
    }
    public void Vehical_RestPosition()
    {
        transform.position = defaultPos;
    }
    void OnDisable()
    {
        // Before Start runs, defaultPos is still Vector3.zero.
        transform.position = defaultPos;
    }
}
