using System;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.PushNotification
{
    public class PushNotificationSystemSettingsTask : PushNotificationTask
    {
        // Show native android settings page for this application
        // Starting from Android O settings for this app notifications
        // Source: https://stackoverflow.com/questions/32366649/any-way-to-link-to-the-android-notification-settings-for-my-app
        public void Setup([NotNull] IUtNotificationsApi notificationsApi)
        {
            if (notificationsApi == null)
            {
                throw new ArgumentNullException(nameof(notificationsApi));
            }

            _notificationsApi = notificationsApi;

            SetupComplete();
        }

        protected override void DoExecute()
        {
#if UNITY_ANDROID && !UNITY_EDITOR
            using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                var packageName = currentActivity.Call<string>("getPackageName");

                const int VersionCodes_N_MR1 = 25;
                const int VersionCodes_LOLLIPOP = 21;
                int sdkInt;
                using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
                {
                    sdkInt = version.GetStatic<int>("SDK_INT");
                }

                using (var intent = new AndroidJavaObject("android.content.Intent",
                    "android.settings.ACTION_APP_NOTIFICATION_SETTINGS"))
                {
                    if (sdkInt > VersionCodes_N_MR1)
                    {
                        intent.Call<AndroidJavaObject>("setAction",
                            "android.settings.APP_NOTIFICATION_SETTINGS");
                        intent.Call<AndroidJavaObject>("putExtra", "android.provider.extra.APP_PACKAGE",
                            packageName);
                    }
                    else if (sdkInt >= VersionCodes_LOLLIPOP)
                    {
                        intent.Call<AndroidJavaObject>("setAction",
                            "android.settings.APP_NOTIFICATION_SETTINGS");
                        intent.Call<AndroidJavaObject>("putExtra", "app_package", packageName);
                        using (var appInfo = currentActivity.Call<AndroidJavaObject>("getApplicationInfo"))
                        {
                            int appUid = appInfo.Get<int>("uid");
                            intent.Call<AndroidJavaObject>("putExtra", "app_uid", appUid);
                        }
                    }
                    else
                    {
                        intent.Call<AndroidJavaObject>("setAction",
                            "android.settings.APPLICATION_DETAILS_SETTINGS");
                        intent.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
                        using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
                        {
                            AndroidJavaObject uri =
                                uriClass.CallStatic<AndroidJavaObject>("parse", "package:" + packageName);
                            intent.Call<AndroidJavaObject>("setData", uri);
                        }
                    }

                    currentActivity.Call("startActivity", intent);
                }
            }
#else
            UnityEngine.Debug.Log($"{nameof(PushNotificationSystemSettingsTask)}: Not supported on this platform " +
                      $"{UnityEngine.Application.platform}");
#endif

            Succeed();
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _notificationsApi = null;
        }
    }
}
