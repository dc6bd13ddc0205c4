// Stand-in for Prime31's Etcetera plug-in (the device's native dialogs): a device is not rebuilt; it logs each dialog.
using UnityEngine;

public static class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton, string negativeButton) =>
        Debug.Log("[Dialog] alert " + title + " " + message + " [" + positiveButton + "] [" + negativeButton + "]");

    public static void showProgressDialog(string title, string message) => Debug.Log("[Dialog] progress " + title + ": " + message);
    public static void hideProgressDialog() => Debug.Log("[Dialog] progress hidden");
    public static void resetAskForReview() => Debug.Log("[Dialog] review reset");
    public static void askForReviewNow(string title, string message, bool isAmazonAppStore) => Debug.Log("[Dialog] review " + title);
}
