/*
 * UI tests of the duty pages for a logged-in user. They cover adding a duty with its empty-field
 * check, opening a completed duty's reply page versus an open duty's edit page, and resending a
 * POI duty after a failed send. Each test drives pages by setting control values and clicking,
 * then uses RunUntil to wait for results that arrive asynchronously. CardOf finds a duty card by
 * its title label.
 */
using System;
using System.Linq;
using Agent2GO.Pages;
using Agent2GO.Templates;
using Xamarin.Forms;
using Xunit;

namespace Agent2GO.Tests
{
    [Collection("Program")]
    public class DutyTests
    {
        [Fact]
        public void AddDutyRefusesEmptyFieldsThenShowsInDutyList()
        {
            var app = AppDriver.LogIn("ayse", "ayse123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);
            var master = (MasterAppPage)app.MainPage;
            var duties = new DutiesPage();
            master.OpenDetailMenuPage(duties);
            AppDriver.RunUntil(() => AppDriver.Find<CardView>(duties) != null);
            // Cards are counted first so that the later check expects exactly one more card.
            var before = duties.Descendants().OfType<CardView>().Count();

            var add = new AddDutyPage(true, 2, -1, null);
            master.OpenDetailPage(add);
            // Only the last date is set and the title and description stay empty, so the first
            // Send must be refused with the MSG_PLSFILLDATE toast.
            add.Descendants().OfType<DatePicker>().Last().Date = DateTime.Today.AddDays(2);
            var send = AppDriver.Find<Agent2GOButton>(add, b => b.Text == app.language.BTN_SEND);
            AppDriver.Click(send);
            AppDriver.RunUntil(() => AppDriver.LastToast?.Contains(app.language.MSG_PLSFILLDATE) == true);

            AppDriver.Find<Entry>(add).Text = "Vitrin kontrolü";
            AppDriver.Find<Editor>(add).Text = "Vitrindeki fiyat etiketlerini yenileyin.";
            AppDriver.Click(send);
            // The same page and button are used again after filling the fields. The duties page,
            // still open beneath, then gains one card whose title label shows the new title.
            AppDriver.RunUntil(() => duties.Descendants().OfType<CardView>().Count() == before + 1);
            Assert.NotNull(AppDriver.Find<Label>(duties, l => l.FormattedText?.ToString() == "Vitrin kontrolü"));
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void DutyCardOpensReplyOfCompletedDutyAndEditOfOpenDuty()
        {
            var app = AppDriver.LogIn("ayse", "ayse123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);
            var duties = new DutiesPage();
            app.MasterPage.OpenDetailMenuPage(duties);
            AppDriver.RunUntil(() => AppDriver.Find<CardView>(duties) != null);
            var navigation = app.MasterPage.Detail.Navigation;

            // Each card's button is found through its title. The completed duty opens
            // DutyReplyPage with its stored reply in the editor.
            AppDriver.Click(AppDriver.Find<Button>(CardOf(duties, "Stok sayımı")));
            AppDriver.RunUntil(() => navigation.NavigationStack.Last() is DutyReplyPage);
            Assert.NotNull(AppDriver.Find<Editor>(navigation.NavigationStack.Last(), e => e.Text == "Sayım yapıldı, eksik yok."));

            // The open duty's button opens AddDutyPage instead, filled for editing.
            AppDriver.Click(AppDriver.Find<Button>(CardOf(duties, "Raf düzeni")));
            AppDriver.RunUntil(() => navigation.NavigationStack.Last() is AddDutyPage);
            var edit = navigation.NavigationStack.Last();
            var dates = edit.Descendants().OfType<DatePicker>().ToList();
            // The start date is today and the end date three days later.
            dates[0].Date = DateTime.Today;
            dates[1].Date = DateTime.Today.AddDays(3);
            AppDriver.Find<Entry>(edit).Text = "Raf düzeni ve fiyatlar";
            AppDriver.Click(AppDriver.Find<Button>(edit, b => b.Text == app.language.BTN_SEND));
            AppDriver.RunUntil(() => CardOf(duties, "Raf düzeni ve fiyatlar") != null); // edited, not added
            // No card may still carry the old title, which shows the duty was changed in place.
            Assert.Null(duties.Descendants().OfType<CardView>().FirstOrDefault(c => AppDriver.Find<Label>(c, l => l.FormattedText?.ToString() == "Raf düzeni") != null));
            AppDriver.ForgetSavedParameters();
        }

        [Fact]
        public void PoiDutySentAgainAfterServiceWasDownGoesToChosenStaff()
        {
            var app = AppDriver.LogIn("ayse", "ayse123");
            AppDriver.RunUntil(() => app.MainPage is MasterAppPage);
            var add = new AddDutyPage(false, 102, -1, null); // as the map's POI panel opens it
            app.MasterPage.OpenDetailPage(add);
            add.Descendants().OfType<Picker>().ElementAt(1).SelectedIndex = 0; // Mehmet, the POI's staff
            add.Descendants().OfType<DatePicker>().Last().Date = DateTime.Today.AddDays(2);
            AppDriver.Find<Entry>(add).Text = "Stand sayımı";
            AppDriver.Find<Editor>(add).Text = "Standdaki ürünleri sayın.";
            var send = AppDriver.Find<Agent2GOButton>(add, b => b.Text == app.language.BTN_SEND);
            // The dialogs instance is cast to reach IsLoading, which RunUntil polls to tell when a
            // send has finished.
            var dialogs = (Acr.UserDialogs.UserDialogsImpl)Acr.UserDialogs.UserDialogs.Instance;

            // The first click goes to an address where the send fails. The URL is restored before
            // the second click on the same page, so the resend reuses the fields as they were
            // filled.
            Agent2GOApp.ServiceManager.SetUrl("127.0.0.1:9"); // nothing listens there
            AppDriver.Click(send);
            AppDriver.RunUntil(() => !dialogs.IsLoading);
            Agent2GOApp.ServiceManager.SetUrl(AppDriver.Server);
            AppDriver.Click(send);
            AppDriver.RunUntil(() => !dialogs.IsLoading);
            // The duty is checked directly on the server through the service manager rather than
            // on a page.
            Assert.Contains(Agent2GOApp.ServiceManager.GetPSDuties(1, 2, 1), c => c.Title == "Stand sayımı");
            AppDriver.ForgetSavedParameters();
        }

        /// <summary>
        /// CardOf returns the first card with a label whose formatted text equals the title, or
        /// null, which lets RunUntil wait for a card to appear.
        /// </summary>
        static CardView CardOf(Page page, string title) =>
            page.Descendants().OfType<CardView>().FirstOrDefault(c => AppDriver.Find<Label>(c, l => l.FormattedText?.ToString() == title) != null);
    }
}
