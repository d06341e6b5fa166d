/*
 * Shows one guide-book entry with a translated title, a go button and a row of stars. SetData
 * stores the book name and unlock name, and onGoBtnClick later passes both to the handler that
 * SetData received.
 */
using UnityEngine;
using System;
using GDSKit;

public class ThirdGuideItem : MonoBehaviour
{
    //星星开始的宽度
	private int starWidth = 43;
	public UISprite sprTitle;//标题前面的那个单位名小图标，现在还没显示
	public UILabel lblTitle; //标题名字
	public UIButton btnGoGuide; //前往
	public GameObject starAnchor;//生成出来的星星挂载的位置
	public GameObject starTemplate; //复制的预制体
	public Color starColor; //星星的颜色

	//前往的操作
	private Action<string,string> onBtnClickHandler;

    private string title;
    private string unLock;

 
    /// <summary>
    /// The star count is guide_book_rate cut to an int, with each star 43 units to the right of the
    /// last; a rate of 3 puts stars at x 0, 43 and 86 under starAnchor.
    /// </summary>
    public void SetData(guide_book bookItem, Action<string,string> clickHandler = null)
    {
        lblTitle.text = DI18n.T( "dialog.guide_book."+ bookItem.guide_book_name+".name"); //这个是这个建筑的名字
        title = bookItem.guide_book_name; //这个标题和新手指引是一样的，方便点击前往的时候统一处理
        unLock = bookItem.guide_book_function_unlock_name;  //点击前往，要走的逻辑
       
        Utils.SetActive(btnGoGuide.gameObject, true);
        //星级难度
        for (int i = 0; i < (int)bookItem.guide_book_rate; ++i)
        {
			//每个星星隔了多少间距
            GameObject starInstance = Utils.AddPrefab(starTemplate, this.starAnchor,new Vector3((int)(this.starWidth * i), 0, 0)) ;
            UISprite starSprite = starInstance.GetComponent<UISprite>();
			//设置的颜色
            starSprite.color = this.starColor;
            //设置的大小
            starSprite.width = 40;
            starSprite.height = 40;
            starSprite.depth = 7;
            Utils.SetActive(starInstance, true);
        }
        this.onBtnClickHandler = clickHandler;
    }
    //点击前往按钮触发
    public void onGoBtnClick()
    {
        // With no handler, including the default null from SetData, a click does nothing.
        if (this.onBtnClickHandler != null)
            this.onBtnClickHandler(this.title,this.unLock);
    }
}
