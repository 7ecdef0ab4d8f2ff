/*
 * Persists settings as pipe-separated text files in the app's personal folder: login values in
 * params.txt, user preferences in uparams.txt and push tags in tags.txt. Each Save call overwrites
 * its file completely. The Load methods return the raw text, or null when the file has never been
 * written, and callers split that text themselves; GetAzureTags splits it already.
 */
using System;
using System.IO;
using System.Linq;

using Acr.UserDialogs;
using Agent2GO.Helpers;

[assembly: Xamarin.Forms.Dependency(typeof(Agent2GO.Droid.ParameterSaveAndLoad))]
namespace Agent2GO.Droid
{
    public class ParameterSaveAndLoad : IParameterSaveAndLoad
    {
        public void SaveParameters(string pUserName, string pServer, string pPassword)
        {
            string directoryName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string filePath = Path.Combine(directoryName, "params.txt");
            // The order is user name, server, password; readers of LoadParameters rely on this
            // order.
            File.WriteAllText(filePath, pUserName + "|" + pServer + "|" + pPassword);
        }

        public string LoadParameters()
        {
            string directoryName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string filePath = Path.Combine(directoryName, "params.txt");
            if (File.Exists(filePath))
            {
                return File.ReadAllText(filePath);
            }
            return null;
        }

        public void SaveUserParameters(int pMapKM, bool pRemember, int pMyPage)
        {
            string directoryName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string filePath = Path.Combine(directoryName, "uparams.txt");
            // The boolean is written as "1" or "0"; for example 5, true, 2 becomes "5|1|2".
            File.WriteAllText(filePath, pMapKM + "|" + (pRemember ? "1" : "0") + "|" + pMyPage);
        }

        public string LoadUserParameters()
        {
            string directoryName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string filePath = Path.Combine(directoryName, "uparams.txt");
            if (File.Exists(filePath))
            {
                return File.ReadAllText(filePath);
            }
            return null;
        }

        public void SaveAzureTags(string[] pTags)
        {
            string directoryName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string filePath = Path.Combine(directoryName, "tags.txt");
            // An empty array writes an empty file, which GetAzureTags then reads back as an array
            // holding one empty string, not as null.
            File.WriteAllText(filePath, string.Join("|", pTags));
        }

        public string[] GetAzureTags()
        {
            string directoryName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string filePath = Path.Combine(directoryName, "tags.txt");
            if (File.Exists(filePath))
            {
                return File.ReadAllText(filePath).Split('|');
            }
            return null;
        }
    }
}
