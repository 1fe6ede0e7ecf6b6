/*
 * Opens the device mail app with a mailto link, escaping each part first.
 */
using UnityEngine;

public class DDMailManager : MonoBehaviour {
    
    public static void SendMail(string receiverAddress, string subject, string body) {

        // EscapeURL writes spaces as '+', which mailto links show literally, so they become %20.
        receiverAddress = WWW.EscapeURL(receiverAddress).Replace("+", "%20");
        subject = WWW.EscapeURL(subject).Replace("+", "%20");
        body = WWW.EscapeURL(body).Replace("+", "%20");
        
        Application.OpenURL ("mailto:" + receiverAddress + "?subject=" + subject + "&body=" + body);
    }
}
