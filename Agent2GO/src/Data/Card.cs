/*
 * A duty shown as a card: its title, whom it is for, dates, answer and status, with the status text
 * and icon that the service layer fills in.
 */
using System;
using Xamarin.Forms;

namespace Agent2GO.Data
{
    public class Card
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public string ActionMessage { get; set; }
        public CardStatus Status { get; set; }
        public string DirationInMinutes { get; set; }
        public string StatusMessage { get; set; }
        public FileImageSource StatusMessageFileSource { get; set; }
    }
}
