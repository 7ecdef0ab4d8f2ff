/*
 * Holds the app's fixed interface texts as string fields of one class, so screens read labels,
 * prompts, messages and button captions from a LanguageHelper instance instead of writing them
 * inline. There is no lookup or language switching: each field is a literal, and changing a text
 * means editing its initializer.
 */
namespace Agent2GO.Helpers
{
    /// <summary>
    /// Every field is a public, non-readonly instance field, so each new LanguageHelper carries its
    /// own copies and any holder can overwrite a text at run time; code that shares one instance
    /// sees such an overwrite everywhere that instance is used.
    /// </summary>
    public class LanguageHelper
    {
        public string MSG_LOGON = "Sisteme Giriş";        
        public string MSG_REGISTER = "Kayıt Ol";
        public string MSG_USERNAME = "Kullanıcı Adı";
        public string MSG_PASSWORD = "Şifre";
        public string MSG_SERVER = "Sunucu";
        public string MSG_SEARCH = "Ara";
        public string MSG_LOADING = "Hazırlanıyor...";

        public string MSG_APPS = "Uygulamalar";
        public string MSG_REPORTS = "Rapor";
        public string MSG_MAP = "Harita";
        public string MSG_WALL = "Duvar";
        public string MSG_CHAT = "Sohbet";
        public string MSG_DUTY = "Görevler";
        public string MSG_VSTST = "Ziyaret Başarı Göstergesi";
        public string MSG_SETNGS = "Ayarlar";
        /// <summary>
        /// MSG_EXIT and MSG_LOGOFF hold the same text as separate fields, so changing one does not
        /// change the other.
        /// </summary>
        public string MSG_EXIT = "Sistemden Çıkış";

        public string MSG_WALLNOTIFY = "Bildirimler";
        public string MSG_MSHNOTIFY = "Mesajlar";

        public string MSG_DIALNUMBER = "Telefon ara";
        /// <summary>
        /// A composite format string whose {0} is filled by string.Format, so the braces must
        /// survive any rewording; unbalanced braces make string.Format throw a FormatException.
        /// </summary>
        public string MSG_WDIALNUM = "{0} Numarayı aramak ister misiniz?";
        public string MSG_YES = "Evet";
        public string MSG_NO = "Hayır";

        public string MSG_SLC = "Lütfen seçim yapın.";

        public string MSG_PRMMAPVALUE = "Harita uzaklık öndeğeri";
        public string MSG_PRMREMEMBER = "Girişte şifremi hatırla";
        public string MSG_MYPAGE = "Başlangıç sayfam";

        public string MSG_POICARD = "Mağaza Kartı";

        public string MSG_DEVICEREGISTER = "Kullanıcı kaydınız başka bir cihazda aktif! Lütfen proje yöneticisine bilgi veriniz.";

        public string MSG_PERSCARD = "Personel Kartı";

        public string MSG_HOME = "Ana Sayfa";
        public string MSG_LOGOFF = "Sistemden Çıkış";

        public string MSG_INFO = "Bilgi";
        public string MSG_WARN = "Uyarı";

        public string CMD_OK = "Tamam";

        public string MSG_USERNOTFOUND = "Kullanıcı bulunamadı!";
        public string MSG_PLEASEENTERYOURLOGIN = "Lütfen kullanıcı adı ve şifrenizi girin!";
        public string MSG_NEVERVISIT = "Ziyaret Edilmemiş!";
        public string MSG_NOW = "(Şu An)";
        /// <summary>
        /// These relative-time texts carry no placeholder, unlike MSG_WDIALNUM, so any count shown
        /// with them has to be joined on separately.
        /// </summary>
        public string MSG_HOURSAGO = "Saat Önce";
        public string MSG_MINAGO = "Dk. Önce";
        public string MSG_DAYAGO = "Gün Önce";
        public string MSG_YEARAGO = "Yıl Önce";
        public string MSG_MOUNTAGO = "Ay Önce";
        /// <summary>
        /// Takes three format arguments in the order {0}, {1}, {2}; passing fewer than three to
        /// string.Format throws a FormatException.
        /// </summary>
        public string MSG_POSMEAFOUND = "{0} Yönetici, {1} SDE, {2} Mağaza bulunmaktadır.";

        public string MSG_SERVERNOTEXISTS = "Sunucuya bağlanılamıyor! Bağlantınızı kontrol edin!";
        public string MSG_KMCALCULATING = "Hesaplanıyor. Lütfen bekleyin...";
        public string MSG_DUTYRECERR = "Görev Kaydı Oluşturulamadı! ";

        public string MSG_SELORDTYPE = "Lütfen Sıralama Tipi Seçin.";
        public string MSG_DUTYCARD = "Görev Kartı";

        public string MSG_SETLBL1 = "Adınızı girin ve bir profil resmi seçin.";
        public string MSG_YNAME = "Adınız...";
        public string MSG_YSNAME = "Soyadınız...";
        public string MSG_NOROUTE = "Personel hareketleri sistemde kayıtlı değil!";
        public string MSG_NOCAMERA = "Cihazda kamera bileşeni bulunamadı!";
        public string MSG_SHAREERROR = "Paylaşım gönderilemedi! ";
        public string MSG_SHAREOK = "Paylaşım başarıyla gönderildi!";
        public string MSG_WHATUTHINK = "Ne yazmak istersin?";
        public string MSG_NEWPOST = "Yeni Paylaşım";

        public string MSG_DUTYOK = "Görev kaydı başarıyla yapıldı!";
        public string MSG_DESCR = "Tanım";
        public string MSG_NOTE = "Not";
        public string MSG_SDATE = "Başlangıç Tarihi";
        public string MSG_EDATE = "Bitiş Tarihi";
        public string MSG_DUTYTYPE = "Görev Tipi";
        public string MSG_TAKEPHOTO = "Fotoğraf Çekilsin";
        public string MSG_ISMANDATORY = "Zorunlu";
        public string MSG_PER = "Personel";
        public string MSG_POI = "Mağaza";

        public string MSG_PERSONS = "Kişiler";
        public string MSG_CREATEDATE = "Oluşturulma Tarihi";
        public string MSG_DUTYSTATE = "Görev Durumu";
        public string MSG_DATEBIGGER = "Tarih bugünden büyük olmalı!";
        public string MSG_EDATEBIGGER = "Bitiş Tarihi bugünden büyük olmalı!";
        public string MSG_PLSFILLDATE = "Lütfen bilgileri doldurunuz!";
        public string MSG_PLSFILLPOI = "Lütfen mağaza seçiniz!";

        public string BTN_SEND = "Gönder";
        public string BTN_SENDNEWS = "Görev/Haber Ver";
        public string BTN_SENDMSG = "Mesaj Gönder";
        public string BTN_SENDDUTY = "Görev Ver";
        public string BTN_DAILYMOVEMENT = "Günlük Hareketleri";
        public string BTN_CLOSE = "Kapat";

        /// <summary>
        /// These are shorter forms of MSG_PERSCARD and MSG_POICARD held in their own fields, so
        /// editing a card title does not change these captions.
        /// </summary>
        public string BTN_STAFFCARD = "Per.Kartı";
        public string BTN_POICARD = "Mğz.Kartı";

        public string BTN_GO = "Git";

        public string BTN_EDIT = "Düzenle";
        /// <summary>
        /// BTN_INFO and BTN_DUTYS are capitalised in the literals themselves; no casing is applied
        /// in code here.
        /// </summary>
        public string BTN_INFO = "BİLGİLER";
        public string BTN_DUTYS = "GÖREVLER";
        public string BTN_SCORECARD = "Skor";
        public string BTN_PAST = "Geçmiş";
        public string BTN_ROUTE = "Rut";
    }
}
