using System.Collections;
using System.Linq;
using UnityEngine;
using WyrmTale;

/// <summary>
/// Builds one grid row per incoming Facebook request in WordGameSocial.facebookMail, picking the
/// prefab by the request's "data" string. Any other request type is deleted on the server rather
/// than shown.
/// </summary>
public class MailScreen : MonoBehaviour
{
    public UIGrid myGrid;
    public UIScrollView myScrollView;
    public GameObject SendLifePrefab;
    public GameObject AcceptLifePrefab;
    public GameObject SendKeyPrefab;
    public GameObject AcceptKeyPrefab;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void RefreshMail () {
        // Check if we have valid references.
        if (!myGrid)
        {
            return;
        }
        if (!myScrollView)
        {
            return;
        }

        Debug.Log("Refreshing FB mail view!");

        // Fully destroy all contents of the grid.
        System.Collections.ArrayList delList = new System.Collections.ArrayList();
        // Children are collected first and destroyed in a second pass, because destroying while
        // enumerating the grid's transform would change the collection being walked.
        foreach (Transform child in myGrid.transform)
        {
            delList.Add(child.gameObject);
        }
        foreach (GameObject go in delList)
        {
            // DestroyImmediate, not Destroy, so the old rows are gone before Reposition runs; a
            // deferred destroy would leave them in the layout this frame.
            NGUITools.DestroyImmediate(go);
        }
        delList.Clear();
        // Repositioning on the emptied grid resets the scroll view even when there is no mail to
        // add below.
        myGrid.Reposition();
        myScrollView.ResetPosition();

        // Check if we have any mail to show.
        if (WordGameSocial.facebookMail == null)
        {
            myGrid.Reposition();
            myScrollView.ResetPosition();
            return;
        }

        // Add all mail items to the grid.
        foreach (JSON mail in WordGameSocial.facebookMail)
        {
            // A request with no "data" field gives null here, matches none of the four types and
            // falls through to the delete branch.
            string mailType = mail["data"] as string;

            if (mailType == WordGameSocial.LifeRequestData)
            {
                Debug.Log("Found a life request!");
                GameObject newMailItem = NGUITools.AddChild(myGrid.gameObject, SendLifePrefab);
                // AddChild does not keep the prefab's own scale, so it is copied back explicitly.
                newMailItem.transform.localScale = SendLifePrefab.transform.localScale;

                if (newMailItem)
                {
                    GiftPrefab gp = newMailItem.GetComponent<GiftPrefab>();
                    if (gp)
                    {
                        // A request without a "from" object still gets a row, but its name label
                        // and request info are left unset.
                        JSON user = mail["from"] as JSON;
                        if (user != null)
                        {
                            gp.fbName.text = user["name"] as string;

                            // This mail item is ready to handle all it's own user picture downloads.
                            // Just send this mail item all the info it needs in one go.
                            gp.SetRequestInfo(mail);
                        }
                    }
                }
            }

            else if (mailType == WordGameSocial.LifeGrantData)
            {
                Debug.Log("Someone granted you a life!");
                GameObject newMailItem = NGUITools.AddChild(myGrid.gameObject, AcceptLifePrefab);
                newMailItem.transform.localScale = AcceptLifePrefab.transform.localScale;

                if (newMailItem)
                {
                    GiftPrefab gp = newMailItem.GetComponent<GiftPrefab>();
                    if (gp)
                    {
                        JSON user = mail["from"] as JSON;
                        if (user != null)
                        {
                            gp.fbName.text = user["name"] as string;

                            // This mail item is ready to handle all it's own user picture downloads.
                            // Just send this mail item all the info it needs in one go.
                            gp.SetRequestInfo(mail);
                        }
                    }
                }
            }

            else if (mailType == WordGameSocial.KeyRequestData)
            {
                Debug.Log("Found a key request!");
                GameObject newMailItem = NGUITools.AddChild(myGrid.gameObject, SendKeyPrefab);
                newMailItem.transform.localScale = SendKeyPrefab.transform.localScale;

                if (newMailItem)
                {
                    GiftPrefab gp = newMailItem.GetComponent<GiftPrefab>();
                    if (gp)
                    {
                        JSON user = mail["from"] as JSON;
                        if (user != null)
                        {
                            gp.fbName.text = user["name"] as string;

                            // This mail item is ready to handle all it's own user picture downloads.
                            // Just send this mail item all the info it needs in one go.
                            gp.SetRequestInfo(mail);
                        }
                    }
                }
            }

            else if (mailType == WordGameSocial.KeyGrantData)
            {
                Debug.Log("Someone granted you a key!");
                GameObject newMailItem = NGUITools.AddChild(myGrid.gameObject, AcceptKeyPrefab);
                newMailItem.transform.localScale = AcceptKeyPrefab.transform.localScale;

                if (newMailItem)
                {
                    GiftPrefab gp = newMailItem.GetComponent<GiftPrefab>();
                    if (gp)
                    {
                        JSON user = mail["from"] as JSON;
                        if (user != null)
                        {
                            gp.fbName.text = user["name"] as string;

                            // This mail item is ready to handle all it's own user picture downloads.
                            // Just send this mail item all the info it needs in one go.
                            gp.SetRequestInfo(mail);
                        }
                    }
                }
            }
            // It's some other type of mail - delete it.
            else
            {
                // Unknown request types are deleted by id so they do not come back on the next
                // fetch. The call is asynchronous; the callback only logs an error.
                Facebook.Unity.FB.API(mail["id"] as string,
                    Facebook.Unity.HttpMethod.DELETE,
                    FacebookRequestDeletedCallback,
                    null);
            }
        }
        myGrid.Reposition();
        myScrollView.ResetPosition();
    }
    public void FacebookRequestDeletedCallback(Facebook.Unity.IResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }
    }
}
