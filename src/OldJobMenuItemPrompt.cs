/*
 * Prompt row that shows a job-type icon and one line of text from a JobMenuPromptInfo, whose id
 * keys the row in the menu.
 */
using UnityEngine;

/// <summary>
/// 优化项一览的Item.
/// </summary>
public class OldJobMenuItemPrompt : OldJobMenuItemBase
{
    public UILabel lblContent;

    public new void Init()
    {
        base.Init();
    }

    public void SetDate(JobMenuPromptInfo info)
    {
        SetData(info.jobType);
        lblContent.text = info.content;
    }

    /// <summary>
    /// 优化项信息
    /// </summary>
    public class JobMenuPromptInfo
    {
        public string id;
        public string content;
        public int order;
        public JobVO.JobType jobType;
    }
}
