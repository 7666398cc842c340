/*
 * Keeps one shared account session for the app. The constructor restores a saved token from
 * settings if its stored expiry is still in the future, and ReadyToSignIn reports whether a token
 * is present. Login with credentials looks up a matching record through the mobile service, then
 * saves the login in the secure cache, writes profile fields to settings and stores the record id
 * as a 30-day token. The parameterless Login reruns that lookup from the saved login once a token
 * exists, and SignOut clears the token and settings keys.
 */
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Xamarin.Forms;
using UXDivers.Norvivo;
using Akavache;
using System.Reactive.Linq;

namespace UXDivers.Norvivo.Mirimex
{
    public class AccountService
    {
        static AccountService instance;

        /// <summary>
        /// Private, so Instance is the only way to create it; the saved token is read once, when
        /// the instance is first created.
        /// </summary>
        AccountService()
        {
            FetchAuthenticationToken();

        }

        public static AccountService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AccountService();
                }
                return instance;
            }
        }


        public string AuthenticationToken
        {
            get;
            set;
        }

        public Delegate Delegate
        {
            get;
            set;
        }

        public bool ReadyToSignIn
        {
            get
            {
                // After SignOut the token is an empty string, so this is false.
                return !string.IsNullOrEmpty(AuthenticationToken);
            }
        }

        void FetchAuthenticationToken()
        {
            // With no saved expiry this yields default(DateTime), which is earlier than now, so
            // the token stays unset.
            DateTime expirationDate = CrossSettings.Current.GetValueOrDefault<DateTime>("tokenExpiration");

            // Compare is positive only while the expiry is still ahead: a token saved with an
            // expiry 30 days out is restored on day 29 but not on day 31.
            if (DateTime.Compare(expirationDate, DateTime.Now) > 0)
            {
                AuthenticationToken = CrossSettings.Current.GetValueOrDefault<string>("authenticationKey");
            }
        }



        public async Task<bool> Login()
        {
            try
            {
                if (!String.IsNullOrEmpty(AuthenticationToken))
                {
                    // Reads the credentials saved under "default" by Login(account); if this
                    // lookup fails, the catch returns false.
                    var login = await Akavache.BlobCache.Secure.GetLoginAsync("default");

                    // GetCurrentAccount reads only Username, Password and AttendeeLinkEm3, so the
                    // stored id set here plays no part in the lookup.
                    var acc = new Delegate()
                    {
                        id = CrossSettings.Current.GetValueOrDefault<string>("DelegateID"),
                        Password = login.Password,
                        Username = login.UserName
                    };
                     

                    Delegate = await GetCurrentAccount(acc);
                    if (Delegate == null)
                        return false;

                    // Refreshes the cached profile fields from the record the server returned.
                    CrossSettings.Current.AddOrUpdateValue<string>("profileName", Delegate.FirstName + " " + Delegate.LastName);
                    CrossSettings.Current.AddOrUpdateValue<string>("DelegateID", Delegate.id);
                    CrossSettings.Current.AddOrUpdateValue<string>("profileImage", Keys.WebsiteGetProfileimage + Delegate.id);
                    CrossSettings.Current.AddOrUpdateValue<string>("profileCompany", Delegate.Company);


                    Dictionary<string, string> accountInfo = new Dictionary<string, string>
                    {
                        { "Name", Delegate.FirstName },
                        { "Email", Delegate.Email },
                        { "DelegateID", Delegate.id }
                    };

                    Xamarin.Insights.Identify(Delegate.Username, accountInfo);

                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }

        }
        public async Task<bool> Login(Delegate account)
        {
            try
            {

                Delegate = await GetCurrentAccount(account);
                if (Delegate == null)
                    return false;

                // The secure login gets the same 30-day lifetime as the token written below.
                await Akavache.BlobCache.Secure.SaveLogin(account.Username, account.Password, "default", DateTimeOffset.Now.AddDays(30));

                CrossSettings.Current.AddOrUpdateValue<string>("profileName", Delegate.FirstName + " " + Delegate.LastName);
                CrossSettings.Current.AddOrUpdateValue<string>("DelegateID", Delegate.id);
                CrossSettings.Current.AddOrUpdateValue<string>("profileImage", Keys.WebsiteGetProfileimage + Delegate.id);
                CrossSettings.Current.AddOrUpdateValue<string>("profileCompany", Delegate.Company);
                CrossSettings.Current.AddOrUpdateValue<bool>("isDietary", Delegate.isDietary);

                // The token is the record id, kept in the local cache, in settings with its
                // expiry, and in memory.
                await Akavache.BlobCache.LocalMachine.InsertObject<string>("authenticationKey", Delegate.id, DateTimeOffset.Now.AddDays(30));

                CrossSettings.Current.AddOrUpdateValue<DateTime>("tokenExpiration", DateTime.Now.AddDays(30));
                CrossSettings.Current.AddOrUpdateValue<string>("authenticationKey", Delegate.id);
                AccountService.Instance.AuthenticationToken = Delegate.id;


                Dictionary<string, string> accountInfo = new Dictionary<string, string>
                    {
                        { "Name", Delegate.FirstName },
                        { "Email", Delegate.Email },
                        { "DelegateID", Delegate.id }
                    };

                Xamarin.Insights.Identify(Delegate.Username, accountInfo);

                return true;
            }
            catch (Exception err)
            {
                // Any failure, including a failed cache write, is reported and turned into false.
                Xamarin.Insights.Report(err);           
                return false;
               }
        }


        public void SignOut()
        {
            // Only the in-memory token and settings keys are cleared; the Akavache entries written
            // by Login are left as they are.
            Instance.AuthenticationToken = string.Empty;
            CrossSettings.Current.Remove("authenticationKey");
            CrossSettings.Current.Remove("tokenExpiration");
            CrossSettings.Current.Remove("DelegateID");
            CrossSettings.Current.Remove("profileName");
            CrossSettings.Current.Remove("profileImage");
            CrossSettings.Current.Remove("profileCompany");
            CrossSettings.Current.Remove("isDietary");




        }

        private async Task<Delegate> GetCurrentAccount(Delegate account)
        {
            MobileServiceClient client = NorvivoSdk.DefaultClient;


            // The filter runs as a server-side table query; when several records match, the first
            // one returned is used.
            var res = await client.GetTable<Delegate>().Where(delegatePass => delegatePass.Username == account.Username && delegatePass.Password == account.Password).ToListAsync();

             if (res.Count > 0)
            {
                return res[0];
            }

            else if (!string.IsNullOrEmpty(account.AttendeeLinkEm3))
            {
                // Fallback lookup, reached only when no username and password match exists and the
                // account carries a non-empty AttendeeLinkEm3.
                var linked = await client.GetTable<Delegate>().Where(delegatePass => delegatePass.AttendeeLinkEm3 == account.AttendeeLinkEm3).ToListAsync();
                
                    if (linked.Count > 0)
                    {
                        return linked[0];
                    }
            }

            // Null means no match, which both Login overloads turn into false.
            return null;
        }

    }
}
