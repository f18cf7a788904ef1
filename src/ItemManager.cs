/*
 * Tracks which shop item is selected, keeping at most one and cancelling the previous one when
 * another is chosen.
 */
using UnityEngine;

using System.Collections.Generic;

public class ItemManager : MonoBehaviour {

    public ItemSelf[] itemSelfAll;
    private List<ItemSelf> itemList;

    #region MonoBehaviour
    void Awake() {
        this.itemList = new List<ItemSelf>();
    }
    #endregion

    /// <summary>
    /// Matches by GameObject name, and returns true whether or not a match is found.
    /// </summary>
    public bool Recevie(string tempName)
    {
        foreach(ItemSelf item in this.itemSelfAll) {
            if(item.gameObject.name == tempName) {
                if(this.itemList.Count > 0) {
                    this.itemList[0].OnCancel();
                    this.itemList.RemoveAt(0);
                }
                this.itemList.Add(item);
                break;
            }
        }
        return true;
    }
}
