using UnityEngine;

public class AdNetwork {

    /// <summary>
    /// Opens a feedback mail in the player's mail app, which asks the player for the address.
    /// </summary>
    public static void SendFeedbackMail()
    {
        Application.OpenURL("mailto:?subject=Feedback");
    }
}
