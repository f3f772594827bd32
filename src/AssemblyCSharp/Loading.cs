using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// The loading overlay.
    /// </summary>
    public class Loading : MonoBehaviour
    {
    }
}
