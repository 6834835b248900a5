/*
 * Four public button handlers, each with an empty body that does nothing.
 */
using UnityEngine;

public class ButtonShare : MonoBehaviour
{
    public void BTFace()
    {
    }

    public void BTTwitter()
    {
    }

    public void BTG()
    {
    }

    public void BTSound()
    {
    }
}
