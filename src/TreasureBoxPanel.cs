/*
 * Container for treasure box reward pages. OpenMorePanel creates one TreasureBoxReward per box,
 * counts the pages in index and sizes the scroll area to fit. Each page calls ClosePanel when it
 * closes. That lowers the count and resizes, and it clears and hides everything once no pages
 * remain. OpenPanel adds a single page without raising index.
 */
using H2;
using UnityEngine;
using UnityEngine.UI;

public class TreasureBoxPanel : MonoBehaviour
{
    public HomePageUIController homePageUIController;
    public TreasureBoxReward treasureBoxReward;
    public Image openBoxReward;
    public GameObject content;

    private int index;
    
    // 开启宝箱组
    public void OpenMorePanel(TreasureBoxType[] types, int[] counts)
    {
        gameObject.SetActive(true);

        index = 0;

        // 遍历数据
        for (int i = 0; i < types.Length; i++)
        {
            TreasureBoxType type = types[i];
            var count = counts[i];

            for (int j = 0; j < count; j++)
            {
                var panel = Instantiate(treasureBoxReward);
                panel.transform.SetParent (openBoxReward.transform, false);

                panel.homePageUIController = homePageUIController;
                panel.treasureBoxPanel = this;
                
                // 开启
                panel.OpenOneRewardPanel(type);
                
                // 增加
                index++;
            }
        }

        // 重置大小
        int tempHeight = index*750;
        // Each page is 750 units tall and the scroll content is at least 1920 high: 2 pages give
        // 1500, raised to 1920, while 4 pages give 3000.
        if (tempHeight < 1920)
        {
            tempHeight = 1920;
        }
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, tempHeight);
        // The page holder keeps the exact stacked height, unlike the content, which has the 1920
        // floor.
        openBoxReward.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, index*750);
    }
    
    // 开启宝箱
    public void OpenPanel(TreasureBoxType type)
    {
        
        gameObject.SetActive(true);

        var panel = Instantiate(treasureBoxReward);
        panel.transform.SetParent (openBoxReward.transform, false);

        panel.homePageUIController = homePageUIController;
        panel.treasureBoxPanel = this;
        panel.OpenOneRewardPanel(type);
    }
    
    // 关闭宝箱
    public void ClosePanel()
    {
        index--;
        
        // Reaching zero or below resets the count and removes every page at once. A page opened
        // through OpenPanel never raised index, so closing it also closes the whole panel.
        if (index <= 0)
        {
            index = 0;
            GameObjectEx.RemoveAllChildren(openBoxReward.gameObject);
            gameObject.SetActive(false);
            return;
        }
        else
        {
            int tempHeight = index*750;
            if (tempHeight < 1920)
            {
                tempHeight = 1920;
            }
            content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, tempHeight);
            openBoxReward.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, index*750);
        }
    }
}
