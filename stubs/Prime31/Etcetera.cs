// Stand-in for Prime31 Etcetera (Android): permissions held unless a test withholds them, dialogs and share logged, gallery is a local folder, notifications recorded.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        // Scheduled local notifications by id: when they fire and what they show.
        static readonly Dictionary<int, string> notifications = new Dictionary<int, string>();

        // Test hook: permissions the app does not hold yet; the app holds every other one.
        public static readonly HashSet<string> WithheldPermissions = new HashSet<string>();

        public static bool checkSelfPermission(string permission) { return !WithheldPermissions.Contains(permission); }

        public static bool shouldShowRequestPermissionRationale(string permission) { return false; }

        // The user allows what the app asks for.
        public static void requestPermissions(string[] permissions, int requestCode)
        {
            Debug.Log("Etcetera: requestPermissions " + string.Join(",", permissions) + " (" + requestCode + ")");
            WithheldPermissions.ExceptWith(permissions);
        }

        public static void showProgressDialog(string title, string message) { Debug.Log("Etcetera: progress dialog " + title + ": " + message); }

        public static void hideProgressDialog() { Debug.Log("Etcetera: hide progress dialog"); }

        public static void showToast(string text, bool useShortDuration) { Debug.Log("Etcetera: toast " + text); }

        public static void showAlert(string title, string message, string positiveButton)
        {
            Debug.Log("Etcetera: alert " + title + ": " + message + " [" + positiveButton + "]");
        }

        // Copies the image into <persistentDataPath>/gallery/<title><ext>.
        public static bool saveImageToGallery(string pathToPhoto, string title)
        {
            if (!File.Exists(pathToPhoto))
            {
                Debug.Log("Etcetera: saveImageToGallery found no file " + pathToPhoto);
                return false;
            }
            string target = Path.Combine(Application.persistentDataPath, "gallery", title + Path.GetExtension(pathToPhoto));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(pathToPhoto, target, true);
            Debug.Log("Etcetera: saved image to " + target);
            return true;
        }

        public static void shareImageWithNativeShareIntent(string pathToImage, string chooserText)
        {
            Debug.Log("Etcetera: share " + pathToImage + " (" + chooserText + ")");
        }

        public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, string smallIcon, string largeIcon, int requestCode)
        {
            notifications[requestCode] = DateTime.Now.AddSeconds(secondsFromNow).ToString("s") + " " + title + ": " + subtitle + " (" + extraData + ")";
            Debug.Log("Etcetera: notification " + requestCode + " at " + notifications[requestCode]);
            return requestCode;
        }

        public static void cancelNotification(int notificationId)
        {
            notifications.Remove(notificationId);
            Debug.Log("Etcetera: cancel notification " + notificationId);
        }

        public static void checkForNotifications() { Debug.Log("Etcetera: checkForNotifications (" + notifications.Count + " scheduled)"); }
    }

    public class EtceteraAndroidManager
    {
        // Raised when the app is opened from a notification; never raised here.
        public static event Action<string> notificationReceivedEvent;
    }
}
