// Stand-in for the online account service ("Racing Hub": users, VIP candidates, auth tokens, server capabilities)
// that Preferences signs in to. It is not rebuilt: every call answers as a service that knows no user
// (not logged in, empty lists, false, nothing stored or sent), without network.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TeamTelemetry_F1_2021
{
    public static class onlineAPIs
    {
        public class RacingHubUser
        {
            public string userName = "", email = "", userLoginToken = "", inviterId = "", firstName = "", lastName = "",
                statusWarning = "", validFrom = "", validTo = "";
            public int accessLvl;
            public List<RacingHubUserMembers> userMembers = new List<RacingHubUserMembers>();

            // A user without a login token has not signed in.
            public bool NotLoggedIn() => string.IsNullOrEmpty(userLoginToken);
        }

        public class RacingHubUserMembers
        {
            public const int NoPickedUp = -1;
            // The sync target chosen with a sync button; 0 = no sync.
            public static int syncTo;
            public string id = "", inGameName = "", otherInAppName = "";
            public int pickedUpByRHSIndex = NoPickedUp;
        }

        // Rows of [number 1-22, VIP id, long name, short name].
        public class VipCandidate : List<List<string>>
        {
            public void addAllLocalEntriesSorted() { }
            public void addMissedDriversMarked() { }
            public List<List<string>> GetDuplicatedEntries() => new List<List<string>>();
        }

        // The account data of this client.
        public class AccountData
        {
            public string racingHubKey = "";
            public RacingHubUser RHUser = new RacingHubUser();
            public VipCandidate vipCandidates = new VipCandidate();
            public int[] carId = new int[22];
            public object[] ugly2HubEntry = new object[22], vipCandidatesSorted = new object[22];
            public string[] venues = Enumerable.Repeat("", 22).ToArray();
            public bool updateReference, customReference;
            public int maxReferenceExponent, maxIntervalExponent, updateInterval;

            public RacingHubUser getAuthorizedUser_F(string userIndex) => new RacingHubUser();
            public void updateRHUser_F(RacingHubUser user, string userIndex) { }
            public string generateAuthToken(RacingHubUser user, string seed) => "";
            public void addAuthorizedUser(RacingHubUser user) { }
            public void sendMultiPlayerInfo() { }
        }

        public class DatabaseManager
        {
            public static DatabaseManager instance = new DatabaseManager();

            public List<List<string>> getCapabalities() => new List<List<string>>();
            public Task<RacingHubUser> getUnauthorizedUser_J(string email) => Task.FromResult(new RacingHubUser());
            public RacingHubUser getUnregisteredUsers(string firstUserId, string lastUserId) => new RacingHubUser();
            public void getVIPListFromServer() { }
            public void updateRacingHubAccount(string key) { }
        }

        public static RacingHubUser RequestRacingHubUserAccountAuthToken(string firstName, string lastName) => new RacingHubUser();
        public static bool TryCreateRacingHubUserAccount(RacingHubUser user) => false;
    }
}
