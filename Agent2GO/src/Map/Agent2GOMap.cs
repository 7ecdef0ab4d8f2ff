/*
 * A map view that adds nothing of its own and hands its starting region straight to TKCustomMap.
 */
using Xamarin.Forms.Maps;
using TK.CustomMap;

using Agent2GO;
	
namespace Agent2GO.Map
{
	public class Agent2GOMap : TKCustomMap
	{
		public  Agent2GOMap (MapSpan region) : base (region)
		{
		}
	}
}
