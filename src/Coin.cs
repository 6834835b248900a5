/*
 * Floating label that shows a number or a string on its second child's Text. It rises at 2 units
 * per second and destroys itself after 5 seconds, so it travels about 10 units.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coin : MonoBehaviour
{
    public void SetStart(int money)
    {
        gameObject.transform.GetChild(1).GetComponent<Text>().text = string.Empty + money;
        Object.Destroy(gameObject, 5f);
    }

    public void SetStart(string fuel)
    {
        gameObject.transform.GetChild(1).GetComponent<Text>().text = fuel;
        Object.Destroy(gameObject, 5f);
    }

    private void Update()
    {
        gameObject.transform.Translate(Vector3.up * 2f * Time.deltaTime);
    }
}
