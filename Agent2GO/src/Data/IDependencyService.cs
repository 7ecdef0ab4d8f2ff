/*
 * Declares two platform contracts: dialing a number with a bool result, and storing and reading
 * login details, user preferences and a tag array.
 */
namespace Agent2GO.Data
{
    public interface IDialer
    {
        bool Dial(string number);
    }
}

namespace Agent2GO.Helpers
{
    public interface IParameterSaveAndLoad
    {
        void SaveParameters(string pUserName, string pServer, string pPassword);
        string LoadParameters();
        void SaveUserParameters(int pMapKM, bool pRemember, int pMyPage);
        string LoadUserParameters();

        void SaveAzureTags(string[] pTags);
        string[] GetAzureTags();
    }
}
