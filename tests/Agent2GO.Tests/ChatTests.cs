/*
 * Drives the logged-in app through the chat screen and checks a conversation end to end. It opens
 * the conversations tab, selects a conversation and waits for its two stored messages. It then
 * sends a message through the entry and pushes an incoming message through the GCM client,
 * checking that the open conversation's list gains it. The test is in the "Program" collection, so
 * xUnit does not run it in parallel with other tests of that collection.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Android.Content;
using Agent2GO.Data;
using Agent2GO.Droid;
using Agent2GO.Pages;
using Gcm.Client;
using Xamarin.Forms;
using Xunit;

namespace Agent2GO.Tests
{
    [Collection("Program")]
    public class ChatTests
    {
        [Fact]
        public void ConversationListOpensConversationSendsAndReceivesPushedMessage()
        {
            var app = AppDriver.LogIn("mehmet", "mehmet123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);
            var master = (MasterAppPage)app.MainPage;
            var chatting = new ChattingPage(app);
            master.OpenDetailMenuPage(chatting);
            // The second child holds the conversation list. Appearing is raised by hand so the
            // page loads that list.
            chatting.CurrentPage = chatting.Children[1];
            chatting.SendAppearing();
            var conversations = AppDriver.Find<ListView>(chatting.Children[1]);
            AppDriver.RunUntil(() => conversations.ItemsSource != null);
            // Setting SelectedItem is what pushes the conversation page, so the last page on the
            // detail stack is read next.
            conversations.SelectedItem = conversations.ItemsSource.Cast<ChatConvUser>().Single(c => c.Id == 1);

            var conversation = (ChattingConvPage)master.Detail.Navigation.NavigationStack.Last();
            conversation.SendAppearing();
            var messages = AppDriver.Find<ListView>(conversation);
            AppDriver.RunUntil(() => messages.ItemsSource?.Cast<MsgConv>().Count() == 2);

            var entry = AppDriver.Find<Entry>(conversation);
            entry.Text = "Yarın Şişli'ye geçiyorum.";
            ((IEntryController)entry).SendCompleted();
            AppDriver.RunUntil(() => messages.ItemsSource.Cast<MsgConv>().LastOrDefault()?.Msg == "Yarın Şişli'ye geçiyorum.");

            var added = false; // what the list's view is told
            ((INotifyCollectionChanged)((ITemplatedItemsView<Cell>)messages).TemplatedItems).CollectionChanged += (s, e) => added |= e.Action == NotifyCollectionChangedAction.Add;
            // The test waits for the templated items to report an Add, not only for the source, so
            // the new row must reach the list's view.
            GcmClient.Deliver(MainActivity.CurrentActivity, new Intent().PutExtra("message", "1:Ayşe Demir:Tamam, kolay gelsin|2026:12:25:10:00|0"));
            AppDriver.RunUntil(() => added);
            Assert.Equal("Tamam, kolay gelsin", ((IList)messages.ItemsSource).Cast<MsgConv>().Last().Msg);
            AppDriver.ForgetSavedParameters();
        }
    }
}
