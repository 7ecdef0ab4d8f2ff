/*
 * Asks the Google Distance Matrix web service about two map positions and returns its JSON reply
 * parsed as a TK.CustomMap GmsDirectionResult. GetDistance opens a new HttpClient on the native
 * handler for each call, and BuildQueryString forms the relative query from both positions and
 * _apiKey.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using TK.CustomMap.Api.Google;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms.Maps;
using ModernHttpClient;

namespace Agent2GO.Helpers
{
    public class MapsMatrix
    {
        // API anahtarınızı buraya ekleyin.
        public static string _apiKey = "YOUR_GOOGLE_MAPS_API_KEY";

        public static async Task<GmsDirectionResult> GetDistance(Position origin, Position destination)
        {
            using var httpClient = new HttpClient(new NativeMessageHandler())
            {
                BaseAddress = new Uri("https://maps.googleapis.com/maps/api/distancematrix/")
            };

            using var response = await httpClient.GetAsync(BuildQueryString(origin, destination));
            // A non-success status yields null rather than an exception, while network errors from
            // GetAsync still propagate to the awaiting caller.
            if (response.IsSuccessStatusCode)
            {
                var jsonResult = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<TK.CustomMap.Api.Google.GmsDirectionResult>(jsonResult);
            }
            return null;
        }

        static string BuildQueryString(Position origin, Position destination)
        {
            // ToString follows the current culture, so under a comma-decimal culture 41,0082
            // becomes 41.0082 before the comma between latitude and longitude is added.
            var urlBuilder =
                new StringBuilder(string.Format("json?origin={0}&destination={1}", origin.Latitude.ToString().Replace(",", ".") + "," + origin.Longitude.ToString().Replace(",", "."),destination.Latitude.ToString().Replace(",", ".") + "," + destination.Longitude.ToString().Replace(",", ".")));
            urlBuilder.AppendFormat("&key={0}", _apiKey);
            return urlBuilder.ToString();
        }
    }

}
