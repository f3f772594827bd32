/*
 * Dialog that destroys its own object when closed, rather than hiding it.
 */
using UnityEngine;

public class ObtainItemDialog : MonoBehaviour
{
    public void OnCloseClick()
    {
        Destroy(gameObject);
    }
}
