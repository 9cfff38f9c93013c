using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// DorteviaResultInfo's handling of a reply that every lobby job can meet, and Tool's picture
/// loaders when a download fails, through the app as the host runs it against the server stand-in.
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

    [Fact]
    public void AnErrorStatusOrAReplyWithoutItsMessageCallsTheFailure()
    {
        using (AppHost app = new AppHost())
        {
            string list = HttpConfig.recommend_List, withdraw = HttpConfig.award_Withdraw, listed = null, withdrawn = null;
            // No such route (404); and a path that answers 200 with an image, which carries no message.
            HttpConfig.recommend_List = "recommend/none";
            HttpConfig.award_Withdraw = "avatar/1.png";
            try
            {
                HttpControl.Instance.GetRecommendList(() => listed = "success", () => listed = "failure");
                HttpControl.Instance.AwardWithdraw(new JsonData(), () => withdrawn = "success", () => withdrawn = "failure");
                app.Settle();
            }
            finally
            {
                HttpConfig.recommend_List = list;
                HttpConfig.award_Withdraw = withdraw;
            }
            Assert.Equal("failure", listed);
            Assert.Equal("failure", withdrawn);
        }
    }

    [Fact]
    public void APictureThatCannotBeFetchedEndsItsLoadAndTakesNothingFromIt()
    {
        using (AppHost app = new AppHost())
        {
            // The server stand-in serves no picture at this path, and the fallback pictures' hosts
            // don't resolve here.
            string server = "http://127.0.0.1:" + app.Server.HttpPort + "/", missing = server + "head/9.png";
            Image image = new GameObject("head").AddComponent<Image>();
            Sprite shown = image.sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            Texture2D texture = new Texture2D(0, 0);
            int ended = 0;
            IEnumerator Load(IEnumerator load) { yield return load; ended++; }
            HttpControl.Instance.StartCoroutine(Load(Tool.LoadImage(missing, image)));
            HttpControl.Instance.StartCoroutine(Load(Tool.LoadImage(string.Empty, missing, image)));
            HttpControl.Instance.StartCoroutine(Load(Tool.LoadCachImage(missing, image)));
            HttpControl.Instance.StartCoroutine(Load(Tool.LoadTexture_IE(server + "avatar/1.png", texture)));
            app.Run("wait 0.1");
            Assert.Equal(4, ended);
            Assert.Same(shown, image.sprite);
            Assert.NotEmpty(texture.EncodeToPNG());
        }
    }
}
