using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// DorteviaResultInfo's handling of a reply that every lobby job can meet, through the app as the
/// host runs it against the server stand-in.
/// </summary>
[Collection("scene")]
public class NetTests
{
    [Fact]
    public void AnUnauthorizedReplyLogsOut()
    {
        using (AppHost app = new AppHost())
        {
            // The session ends on the server's side (a login elsewhere): the next request gets 401.
            app.Server.State["token"] = "token-other";
            app.Run("click HomePage/HomeView/playerInfo/player");

            Assert.Equal(ScenesModel.LoginScene, SceneManager.GetActiveScene().name);
            Assert.False(PlayerPrefs.HasKey("token"));
            Assert.Null(DorteviaResultInfo.Instance().token);
        }
    }

    [Fact]
    public void AReplyThatIsNotJsonCallsTheFailure()
    {
        using (AppHost app = new AppHost())
        {
            string route = HttpConfig.user_Record, called = null;
            // This path answers 200 with an image.
            HttpConfig.user_Record = "avatar/1.png";
            try
            {
                HttpControl.Instance.GetUserRecord(() => called = "success", () => called = "failure");
                app.Settle();
            }
            finally
            {
                HttpConfig.user_Record = route;
            }
            Assert.Equal("failure", called);
        }
    }
}
