using UnityEngine;
using UnityEngine.UI;

public class ScrollableList : MonoBehaviour {

    public GameObject itemPrefab;

    public int itemCount = 10;
    public int columnCount = 1;

    // Use this for initialization
    void Start () {

         RectTransform rowRectTransform = itemPrefab.GetComponent<RectTransform>();
        RectTransform containerRectTransform = gameObject.GetComponent<RectTransform>();
// calculate width for one item
        float width = containerRectTransform.rect.width / columnCount;
// get ratio of item
        float ratio = width / rowRectTransform.rect.width;
// apply ratio to item's height
        float height = rowRectTransform.rect.height * ratio;
// calculate the row count
        int rowCount = itemCount / columnCount;

        // Rounds up. For example, 10 items in 3 columns need 4 rows. columnCount must be at least
        // 1.
        if (itemCount % columnCount > 0) rowCount++;

// adjust height of the content so that it fits all the items
        float newHeight = height*rowCount;
        // Offsets of -newHeight/2 and +newHeight/2 give the content a height of newHeight centred
        // on its anchors.
        containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, 
            -newHeight/2);
        containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x, 
            newHeight/2);

        int j = 0;

// this loop instantiate all children then set their position and offset to
// the correct value
        for (int i = 0; i<itemCount; i++)
        {
            // j starts at 1 for the first row, so the y below is the bottom edge of row j.
            if (i % columnCount == 0) j++;

            var item = Instantiate(itemPrefab);
            item.name = gameObject.name + " item at (" + i + "," + j + ")";
            item.transform.parent = gameObject.transform;

            RectTransform rectTransform = item.GetComponent<RectTransform>();

             float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
             float y = containerRectTransform.rect.height / 2 - height * j;
             rectTransform.offsetMin = new Vector2(x, y);

             // offsetMax is the bottom-left corner plus one cell's width and height.
             x = rectTransform.offsetMin.x + width;
             y = rectTransform.offsetMin.y + height;
             rectTransform.offsetMax = new Vector2(x, y);
        }

    }
    
}
