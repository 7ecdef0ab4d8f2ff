/*
 * Declares the plain data shapes that the service layer and the pages pass around: users, stores,
 * map markers and route points, chat entries, menu items and duty details. Most are bare property
 * or field holders; MapPin adds colors computed from its marker type, and MapFilter raises a
 * change notification for its selection so that bound views can follow it.
 */
using System;
using Xamarin.Forms;
using TK.CustomMap;
using Xamarin.Forms.Maps;


namespace Agent2GO.Data
{
    #region - USER -
    /// <summary>
    /// Uses public fields rather than properties, unlike most classes here, so it cannot serve as a
    /// Xamarin.Forms binding source, which binds only to properties.
    /// </summary>
    public class NOTIFCOUNT
    {
        public int M;
        public int W;
        public int D;
    }

    public class User
    {
        public int CompanyId { get; set; }
        public int Id { get; set; }
        public string Description { get; set; }
        public string EMail { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// The property name FistName is used as written; renaming it changes any name-based
        /// serialization or binding that refers to it.
        /// </summary>
        public string FistName { get; set; }
        public string LastName { get; set; }
    }

    public class Poi
    {
        public int CompanyId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class MarkerData
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Group1 { get; set; }
        public string Group2 { get; set; }
        public string FilterName1 { get; set; }
        public string FilterName2 { get; set; }
        public string FilterName3 { get; set; }
        public string Filter1 { get; set; }
        public string Filter2 { get; set; }
        public string Filter3 { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        public int TRU { get; set; }
        public int TVS { get; set; }
        public string IconName { get; set; }
        public byte[] IconData { get; set; }
        public MarkerType Type { get; set; }

        public int SFID { get; set; }
        public string SFNM { get; set; }
    }

    public class MarkerCoords
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        public byte[] IconData { get; set; }
        public MarkerType Type { get; set; }
    }

    /// <summary>
    /// Event and Warn have the explicit values 5 and 6, leaving 3 and 4 unused; Poi, User and Step
    /// take 0, 1 and 2 by position, so reordering them changes their numbers.
    /// </summary>
    public enum MarkerType
    {
        Poi, User, Step, Event=5, Warn=6,
        POI = Poi, Merch = User, Bubble = Poi, Point = Step
    }

    public class MapPin : TKCustomMapPin
    {
        public int Id { get; set; }
        public MarkerType Type { get; set; }
        public MarkerData Data { get; set; }
        public string Avatar { get; set; }
        public double DistanceM { get; set; }
        public string DistanceStr { get; set; }
        /// <summary>
        /// Poi pins get blue text and every other type gets black.
        /// </summary>
        public Color FontColor
        {
            get
            {
                if (Type != MarkerType.Poi)
                    return Color.Black;
                else
                    return Color.Blue;
            }
        }
        /// <summary>
        /// Poi pins get a light gray from the app's own Helpers.Color, converted by ToFormsColor,
        /// and all others get white, so FontColor and BackColor always change together with Type.
        /// </summary>
        public Color BackColor
        {
            get
            {

                if (Type != MarkerType.Poi)
                    return Color.White;
                else
                    return Agent2GO.Helpers.Color.LightGray.ToFormsColor();
            }
        }
    }

    /// <summary>
    /// Only IsSelected raises PropertyChanged; the other members are auto-properties, so a bound
    /// view sees later changes to them only when it rebinds.
    /// </summary>
    public class MapFilter : System.ComponentModel.INotifyPropertyChanged
    {
        #region - Properties -

        public MarkerType Type { get; set; }
        public Color TextColor { get; set; }
        public Color BackgroundColor { get; set; }
        public FontAttributes FontAtt { get; set; }
        public int Index { get; set; }
        public string Title { get; set; }
        public bool IsVisible { get; set; }

        bool isselected;
        public bool IsSelected
        {
            get { return isselected; }
            // The event fires on every set, even when the value is unchanged, and is skipped when
            // no handler is attached.
            set
            {
                isselected = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsSelected"));
                }
            }
        }

        public string Group { get; set; }

        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }

    public class ChatConvUser
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Add1 { get; set; }
        public string Add2 { get; set; }
        public string Avatar { get; set; }
    }

    public class MsgConv
    {
        public int WhomId { get; set; }
        public string WhomName { get; set; }
        public string Time { get; set; }
        public string Msg { get; set; }
        public int Typ { get; set; }
        public Color Color { get; set; }
        public LayoutOptions HO { get; set; }
    }

    public class ChatInfo
    {
        public string Msg;
        public DateTime WDate;

    }

    public class AppMenuItem
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string ImageName { get; set; }
    }

    /// <summary>
    /// As an ObservableCollection of AppMenuItem, a group raises collection-change notifications
    /// when items are added or removed, while LongName and ShortName are plain properties without
    /// notification.
    /// </summary>
    public class GroupedMenuItem : System.Collections.ObjectModel.ObservableCollection<AppMenuItem>
    {
        public string LongName { get; set; }
        public string ShortName { get; set; }
    }

    public class DutyData
    {
        public string Description;
        public string MsgNote;
        public DateTime StartDate;
        public DateTime EndDate;
        public bool IsPublic;
        public bool IsPhoto;
        public bool IsMerch;
        public int RecId;
        public byte[] PhotoData;
        public byte[] RPhotoData;
        public string RUserName;
        public DateTime ReplyDate;
        public string AnswerStr;
        public string ReplyNote;
    }

    /// <summary>
    /// Alert, Completed and Unresolved take the values 0, 1 and 2 by position.
    /// </summary>
    public enum CardStatus
    {
        Alert, Completed, Unresolved,
        Pending = Alert
    }

    
    #endregion    
}
