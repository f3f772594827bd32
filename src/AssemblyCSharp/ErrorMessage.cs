/*
 * Popup component whose SetErrorMessageText writes the message into its assigned Text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class ErrorMessage : MonoBehaviour
    {
        public Text errorMessageText;

        public void SetErrorMessageText(string message)
        {
            errorMessageText.text = message;
        }
    }
}
