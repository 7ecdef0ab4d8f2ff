#pragma warning disable 1591
// Generated as the Android build generates it from Resources/ (ids of this app's resources).

namespace Agent2GO.Droid
{
	public partial class Resource
	{
		public partial class Drawable
		{
			public const int alert = 2130837504;
			public const int alt = 2130837505;
			public const int bbl = 2130837506;
			public const int bblw = 2130837507;
			public const int bgr = 2130837508;
			public const int bgrw = 2130837509;
			public const int bgy = 2130837510;
			public const int bgyw = 2130837511;
			public const int brd = 2130837512;
			public const int brdw = 2130837513;
			public const int cog = 2130837514;
			public const int completed = 2130837515;
			public const int ic_launcher = 2130837516;
			public const int ico_add = 2130837517;
			public const int ico_chat = 2130837518;
			public const int ico_del = 2130837519;
			public const int ico_duty = 2130837520;
			public const int ico_exit = 2130837521;
			public const int ico_filter = 2130837522;
			public const int ico_filterav = 2130837523;
			public const int ico_find = 2130837524;
			public const int ico_gallery = 2130837525;
			public const int ico_hide = 2130837526;
			public const int ico_map = 2130837527;
			public const int ico_order = 2130837528;
			public const int ico_photo = 2130837529;
			public const int ico_pin = 2130837530;
			public const int ico_reportt = 2130837531;
			public const int ico_reportx = 2130837532;
			public const int ico_settings = 2130837533;
			public const int ico_share = 2130837534;
			public const int ico_show = 2130837535;
			public const int ico_ucard = 2130837536;
			public const int ico_wall = 2130837537;
			public const int login_logo = 2130837538;
			public const int pin_green = 2130837539;
			public const int pin_red = 2130837540;
			public const int pin_v_green = 2130837541;
			public const int pin_v_red = 2130837542;
			public const int pin_v_yellow = 2130837543;
			public const int pin_yellow = 2130837544;
			public const int settings = 2130837545;
			public const int small_calendar = 2130837546;
			public const int small_clock = 2130837547;
			public const int unresolved = 2130837548;
			public const int uperson = 2130837549;
		}

		public partial class Layout
		{
			public const int Tabbar = 2130903040;
			public const int Toolbar = 2130903041;
		}

		public partial class Id
		{
			public const int sliding_tabs = 2131034112;
			public const int toolbar = 2131034113;
		}

		public partial class String
		{
			public const int gcm_sender_id = 2131165184;
			public const int hub_listen_key = 2131165185;
			public const int hub_name = 2131165186;
		}

		public partial class Style
		{
			public const int CustomThemeSplash = 2131099648;
			public const int MyTheme = 2131099649;
		}
	}
}
#pragma warning restore 1591
