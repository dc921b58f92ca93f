/*
 * Checks LsfNativeMethod's login and realm queries against the user, user id and ST that
 * LsfSdk.txt holds.
 */
using System;
using System.IO;
using LsfSDK;
using Xunit;

namespace PriroNia.Tests
{
    public class LsfNativeMethodTests
    {
        [Fact]
        public void Login_WithOptions_SignsTheRealmInAsTheFilesUser()
        {
            File.WriteAllText("LsfSdk.txt", "user=zhangsan\nuserid=10086\nst=ST-4f2a\n");
            string gotSt = null;
            int gotError = -1;
            // The asserts read these values right after Login, so the callback must run before
            // Login returns.
            LOGIN_CALLBACK callback = (st, errorCode) => { gotSt = st; gotError = errorCode; };
            LoginOptions options = new LoginOptions
            {
                Portal = 1, CustomPhotoFullPath = "photo.png", LoginTxt = "Sign in", RealmImg = "realm.png",
                MainColor = "#2B6DE0", Hideqq = "1", Hidesina = "1", UserType = "personal",
                UAgreementTxt = "Agreement", UAgreementUrl = "agreement.html"
            };

            LsfNativeMethod.Login("welcome", IntPtr.Zero, callback, options);
            // GC.KeepAlive keeps the delegate reachable until after Login, so it cannot be
            // collected while the SDK may still call it.
            GC.KeepAlive(callback);

            Assert.Equal("ST-4f2a", gotSt);
            Assert.Equal(0, gotError);
            // After a successful login the realm is online, and its ST, user name and user id can
            // be read by realm name.
            Assert.Equal(LsfNativeMethod.LSF_ONLINE, LsfNativeMethod.GetLoginStatus("welcome"));
            Assert.Equal("ST-4f2a", LsfNativeMethod.GetST("welcome"));
            Assert.Equal("zhangsan", LsfNativeMethod.GetUserName("welcome"));
            Assert.Equal("10086", LsfNativeMethod.GetUserId("welcome"));
        }

        [Fact]
        public void RealmNotSignedIn_GivesNoStAndTheReason()
        {
            // No login was made for this realm, so there is no ST and the last error names the
            // realm.
            Assert.Null(LsfNativeMethod.GetST("service"));
            Assert.Contains("service", LsfNativeMethod.GetLastError());
        }
    }
}
