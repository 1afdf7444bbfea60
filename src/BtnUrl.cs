/*
 * Opens whatever URL string it is given through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnUrl : MonoBehaviour {

   public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
}
