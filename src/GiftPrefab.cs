/*
 * Shows one incoming Facebook request as a row in a mail list, and lets the player send a life or
 * key back to the sender or accept what was sent. SetRequestInfo must run first: it stores the
 * request JSON and sender id and starts loading the sender's picture. The send actions turn on a
 * blocking collider and open an app request to the sender, and OnFacebookFinishedSendingItem turns
 * the blocker off again. The accept actions grant the item at once. After a successful send or any
 * accept, DeleteRequest removes the request, and its callback destroys this row, repositions the
 * grid and reloads the mail.
 */
using Facebook.Unity;
using UnityEngine;
using WyrmTale;

public class GiftPrefab : MonoBehaviour
{
    public UILabel fbName;
    public UITexture fbPicture;
    public UIGrid mail_Grid;
    private UIScrollView scrollview;
    private FrontEndUI frontEnd;

    /// <summary>
    /// Holds the request as received; its "id" is what DeleteRequest deletes, and while this is
    /// null no deletion happens, so the row stays on screen.
    /// </summary>
    private JSON requestInfo;
    private string fbRequesterId;

    private FacebookRemote fbRemote;

    private void Start()
    {
        fbRemote = FindObjectOfType<FacebookRemote>();
        // Replaces any Inspector value with the parent's UIGrid, so this row must be a child of
        // the grid for the reposition after deletion to work.
        mail_Grid = transform.parent.GetComponent<UIGrid>();
        scrollview = (UIScrollView)FindObjectOfType(typeof(UIScrollView));
        frontEnd = (FrontEndUI)FindObjectOfType(typeof(FrontEndUI));
    }

    public void SendLife()
    {
        FrontEndUI myFEScript = FindObjectOfType<FrontEndUI>();
        if (myFEScript != null && myFEScript.BlockEverythingCollider != null)
        {
            // The blocker stays up until OnFacebookFinishedSendingItem runs, which hides it
            // whatever the result was.
            NGUITools.SetActive(myFEScript.BlockEverythingCollider, true);
        }

        // The only recipient is the sender of this request, as stored by SetRequestInfo.
        string[] recipients = new string[] { fbRequesterId };
        FB.AppRequest("Here you go!",
            Facebook.Unity.OGActionType.SEND,
            WordGameSocial.LifeObjectId,
            recipients,
            WordGameSocial.LifeGrantData,
            "Send Life", OnFacebookFinishedSendingItem);
    }

    public void SendKey()
    {
        FrontEndUI myFEScript = FindObjectOfType<FrontEndUI>();
        if (myFEScript != null && myFEScript.BlockEverythingCollider != null)
        {
            NGUITools.SetActive(myFEScript.BlockEverythingCollider, true);
        }

        string[] recipients = new string[] { fbRequesterId };
        FB.AppRequest("Here you go!",
            Facebook.Unity.OGActionType.SEND,
            WordGameSocial.KeyObjectId,
            recipients,
            WordGameSocial.KeyGrantData,
            "Send Key", OnFacebookFinishedSendingItem);
    }

    public void AcceptLife()
    {
        LivesController.FacebookAcceptLife();
        DeleteRequest();
    }

    public void AcceptKey()
    {
        // Keys are only incremented while below the maximum of 3.
        if (SaveGameData.m_nKeys < 3)
        {
            SaveGameData.m_nKeys++;
        }

        // Saving, the congrats screen and the deletion all run even when the key count was already
        // at the cap and did not change.
        SaveSystem.SaveGame();
        if(frontEnd != null)
        {
            NGUITools.SetActive(frontEnd.CongratsScreen, true);

            // The message depends on the count after the increment: 0 becomes 1 and shows the
            // first text, 1 becomes 2 and shows "2 out of 3", and 3 stays 3 and falls to the
            // "final key" text.
            if (SaveGameData.m_nKeys == 1)
            {
                frontEnd.l_Congrats.text = "You got a key from a friend! No fair!";
            }
            else if (SaveGameData.m_nKeys == 2)
            {
                frontEnd.l_Congrats.text = "You got a key from a friend! You now have " + SaveGameData.m_nKeys.ToString() + " out of 3 keys! No fair!";
            }
            else
            {
                frontEnd.l_Congrats.text = "You got the final key from a friend! You now have the max of 3 keys and can unlock a world!";
            }

            frontEnd.l_Congrats_Button.text = "OK";
            frontEnd.l_Congrats_Title.text = "Key Earned!";
        }

        DeleteRequest();
    }

    public void SetRequestInfo(JSON jsonInfo)
    {
        requestInfo = jsonInfo;

        // Expects a "from" object holding a string "id"; this id is used both for the picture and
        // as the reply recipient.
        JSON from = requestInfo["from"] as JSON;
        fbRequesterId = from["id"] as string;

        // Clears the picture, so nothing shows until the download returns; a null texture from the
        // callback leaves it empty.
        fbPicture.mainTexture = null;
        // Looks up the remote again because this can be called right after instantiation, before
        // Start has filled fbRemote.
        if ((fbRemote = FindObjectOfType<FacebookRemote>()) != null)
        {
            StartCoroutine(fbRemote.GetPicture(fbRequesterId, FBMyPictureCallback));
        }
    }

    public void FBMyPictureCallback(Texture tex)
    {
        if (null != tex)
        {
            fbPicture.mainTexture = tex;
        }
    }

    public void OnFacebookFinishedSendingItem(IResult result)
    {
        FrontEndUI myFEScript = FindObjectOfType<FrontEndUI>();
        if (myFEScript != null && myFEScript.BlockEverythingCollider != null)
        {
            NGUITools.SetActive(myFEScript.BlockEverythingCollider, false);
        }

        bool successfulShare = false;
        // Success is judged by a top-level "request" key in the raw JSON. A cancelled or failed
        // send leaves the request in place, so the row stays and the send can be tried again.
        if (result.RawResult != null)
        {
            JSON jsonResults = new JSON();
            jsonResults.serialized = result.RawResult;
            if (jsonResults.fields.ContainsKey("request"))
            {
                successfulShare = true;
            }
        }

        if (result.Error == null && successfulShare)
        {
            DeleteRequest();
        }
    }

    private void DeleteRequest()
    {
        if (requestInfo != null)
        {
            // Deletes the request by its id; the row is removed only in the callback, not here.
            FB.API(requestInfo["id"] as string, HttpMethod.DELETE, FacebookRequestDeletedCallback);
        }
    }

    /// <summary>
    /// Runs whatever the result, so the row is removed and the mail reloaded even if the delete
    /// call reported an error.
    /// </summary>
    public void FacebookRequestDeletedCallback(IResult result)
    {

        NGUITools.Destroy(this.gameObject);

        if (mail_Grid != null)
        {
            mail_Grid.Reposition();
        }
        else
        {
            Debug.Log("The Mail Grid is null for the Gift Prefab");
        }

        if (scrollview != null)
        {
        }
        else
        {
            Debug.Log("The ScrollView is null for the Gift Prefab");
        }

        // Reloads the mail list after the row has been removed.
        WordGameSocial.GetMail();
    }
}
