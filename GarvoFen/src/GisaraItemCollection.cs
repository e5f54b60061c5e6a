/*
 * Keeps items in a dictionary keyed by each item's own AppKey, with a case-insensitive search by
 * application group name and a way to take one item without knowing any key; it also holds a
 * settable current AppKey string.
 */
namespace GarvoFen
{
  #region Collection
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  /// <summary>
  /// [Gisara]×éµÄËæ»úÏî¼¯ºÏ
  /// </summary>
  public class GisaraItemCollection : Dictionary<string, GisaraItem>
  {
    string _CurrentAppKey = string.Empty;

    #region From

    /// <summary>
    /// ¼ÓÈëÏî
    /// </summary>
    /// <param name="Item"></param>
    public void Add(GisaraItem Item)
    {
      // The key is taken from the item, so adding a second item with the same AppKey throws
      // ArgumentException from the base dictionary.
      base.Add(Item.AppKey, Item);
    }


    #endregion

    #region searchs

    /// <summary>
    /// ·µ»Øµ±Ç°³ÌÐòAppKey [Gisara]
    /// </summary>
    public string CurrentAppKey
    {
      get { return _CurrentAppKey; }
      set { _CurrentAppKey = value; }
    }


    /// <summary>
    /// ²éÕÒ¸Ã×éÏÂµÄËùÓÐÏî
    /// </summary>
    /// <param name="ApplicationGroupName"></param>
    /// <returns></returns>
    public List<GisaraItem> FindFromApplicationGroupName(string ApplicationGroupName)
    {
      List<GisaraItem> mList = new List<GisaraItem>();
      foreach (GisaraItem mItem in Values)
      {
        // Comparison uses the invariant culture and ignores case, so "Sales" matches "SALES"; a
        // null argument throws here once any item exists.
        if (ApplicationGroupName.Equals(mItem.ApplicationGroupName, StringComparison.InvariantCultureIgnoreCase))
        {
          mList.Add(mItem);
        }
      }
      return mList;
    }

    public GisaraItem GetFirstItem()
    {
      foreach (GisaraItem mItem in Values)
      {
        // Returns on the first pass, so the result is whichever value the dictionary enumerator
        // yields first; an empty collection falls through to null.
        return mItem;
      }
      return null;
    }

    #endregion


  }
  #endregion

}
