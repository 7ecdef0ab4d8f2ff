/*
 * Base page that gives derived pages three five-second toasts. A blue notification toast also
 * refreshes the master page's counts. There is also a tomato-coloured error toast prefixed with
 * "Ooops" and a green info toast.
 */
using System;
using System.Drawing;
using Xamarin.Forms;
using Acr.UserDialogs;
using Agent2GO.Data;

namespace Agent2GO.Templates
{
    /// <summary>
    /// Content page template for standardization purposes
    /// </summary>
    public abstract class Agent2GOPage : ContentPage
    {
        public virtual void OnNotification(MsgConv r)
        {
            // The text joins sender name and message with a comma, for example WhomName X and Msg
            // Y show as "X,Y".
            UserDialogs.Instance.Toast(new ToastConfig($"{r.WhomName},{r.Msg}")
            {
                BackgroundColor = System.Drawing.Color.Blue,
                MessageTextColor = System.Drawing.Color.White
            }.SetDuration(TimeSpan.FromSeconds(5)));

            // Counts are refreshed only once the master page exists, so earlier notifications just
            // show the toast.
            if ((Application.Current as Agent2GOApp).MasterPage != null) {

                (Application.Current as Agent2GOApp).MasterPage.RefreshCounts();

            }

        }

        public void ShowError(string message)
        {
            // Posting to the main thread lets ShowError and ShowInfo be called from background
            // work.
            Device.BeginInvokeOnMainThread(() =>
                UserDialogs.Instance.Toast(new ToastConfig($"Ooops, {message}")
                {
                    BackgroundColor = System.Drawing.Color.Tomato,
                    MessageTextColor = System.Drawing.Color.White
                }.SetDuration(TimeSpan.FromSeconds(5)))
            );
        }

        public void ShowInfo(string message)
        {
            Device.BeginInvokeOnMainThread(() =>
                UserDialogs.Instance.Toast(new ToastConfig(message)
                {
                    BackgroundColor = System.Drawing.Color.Green,
                    MessageTextColor = System.Drawing.Color.White
                }.SetDuration(TimeSpan.FromSeconds(5)))
            );
        }
      
    }
}
