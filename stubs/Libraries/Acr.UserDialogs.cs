// Stand-in for Acr.UserDialogs (not served by any registry here): each dialog is written to the
// console as a device log line; the last action sheet is kept so that an option can be chosen.
using System;
using System.Collections.Generic;

namespace Acr.UserDialogs
{
    public enum MaskType { None, Clear, Black, Gradient }

    public class ActionSheetOption
    {
        public string Text { get; }
        public Action Action { get; }
        public ActionSheetOption(string text, Action action) { Text = text; Action = action; }
    }

    public class ActionSheetConfig
    {
        public string Title { get; private set; }
        public ActionSheetOption Cancel { get; private set; }
        public IList<ActionSheetOption> Options { get; } = new List<ActionSheetOption>();

        public ActionSheetConfig SetTitle(string title) { Title = title; return this; }
        public ActionSheetConfig SetCancel(string text = "Cancel", Action action = null, string icon = null) { Cancel = new ActionSheetOption(text, action); return this; }
        public ActionSheetConfig Add(string text, Action action = null, string icon = null) { Options.Add(new ActionSheetOption(text, action)); return this; }
    }

    public class ToastConfig
    {
        public string Message { get; }
        public System.Drawing.Color BackgroundColor { get; set; }
        public System.Drawing.Color MessageTextColor { get; set; }
        public TimeSpan Duration { get; set; }
        public ToastConfig(string message) { Message = message; }
        public ToastConfig SetDuration(TimeSpan duration) { Duration = duration; return this; }
    }

    public interface IUserDialogs
    {
        IDisposable ActionSheet(ActionSheetConfig config);
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
        void ShowError(string message, int timeoutMillis = 2000);
        IDisposable Toast(ToastConfig config);
    }

    public class UserDialogsImpl : IUserDialogs
    {
        public ActionSheetConfig LastActionSheet { get; private set; }
        public string LastToast { get; private set; }
        public bool IsLoading { get; private set; }

        static void Log(string text) => Console.WriteLine("I/UserDialogs: " + text);

        /// <summary>
        /// Only the config is kept and its option texts logged: unlike the library, no sheet
        /// appears and no option's Action runs, and the returned handle's Dispose does nothing,
        /// where the library's dismisses the sheet.
        /// </summary>
        public IDisposable ActionSheet(ActionSheetConfig config)
        {
            LastActionSheet = config;
            var options = new List<string>();
            foreach (var option in config.Options)
                options.Add(option.Text);
            Log($"action sheet '{config.Title}': {string.Join(" | ", options)}");
            return new Dismiss();
        }

        public void ShowLoading(string title = null, MaskType? maskType = null) { IsLoading = true; Log("loading " + title); }
        public void HideLoading() { IsLoading = false; }
        public void ShowError(string message, int timeoutMillis = 2000) { LastToast = message; Log("error " + message); }

        public IDisposable Toast(ToastConfig config)
        {
            LastToast = config.Message;
            Log("toast " + config.Message);
            return new Dismiss();
        }

        class Dismiss : IDisposable { public void Dispose() { } }
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogsImpl();
        /// <summary>
        /// The factory is ignored here; on Android the library uses it to find the activity its
        /// dialogs are shown over.
        /// </summary>
        public static void Init(Func<object> topActivityFactory) { }
    }
}
