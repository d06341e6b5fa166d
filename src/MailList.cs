/*
 * Holds the mails loaded so far, keyed by id in a dictionary and mirrored in a list that index
 * lookups use. AddData merges pages in and re-sorts the list newest first, while SetData replaces
 * the contents without sorting. RemoveMail drops an entry from both so they stay in step.
 */
using System.Collections.Generic;
using proto_structs;
using System;

public class MailList
{
	/// <summary>
	/// Stays -1 until a page reply sets it; the mediator compares currentPage against it to decide
	/// whether more pages remain.
	/// </summary>
	public int totalPage = -1;
	public int currentPage = 0;

	private Dictionary<string, MailVo> dicList = new Dictionary<string, MailVo>();
	private List<MailVo> list = new List<MailVo>();

	public List<MailVo> GetMailList()
	{
		return list;
	}
	// 从新数据集合中更新
	// 邮箱提供了分页读取的功能，这里负责每页数据的合并
	public void AddData(MailList newMailList)
	{
		foreach (var i in newMailList.dicList)
		{
			// A mail id that is already present is overwritten by the newer page's entry.
			this.dicList[i.Key] = i.Value;
		}
		this.list = new List<MailVo>(this.dicList.Values);
		// Sorts by createdAt descending: mails created at 9 and 5 come out as 9 then 5.
		this.list.Sort(delegate(MailVo _mail1, MailVo _mail2) 
		{   
			if (_mail1.createdAt == _mail2.createdAt)
				return 0;
			else if (_mail1.createdAt > _mail2.createdAt)
				return  -1;
			else
				return 1;
		});
	}
	// 创建一个新的MailList， 可以暂时把数据保存到这里，不用马上更新到邮箱
	public void SetData(List<MailVo> mailList)
	{
		dicList.Clear();
		
		for (int i = 0; i < mailList.Count; i++)
		{
			// Add throws on a repeated id, so the given list must hold each id only once.
			this.dicList.Add(mailList[i].id, mailList[i]);
		}
		this.list = new List<MailVo>(this.dicList.Values);
	}

	// 根据下标取出MailVo
    public MailVo GetMailVoByIndex(int mailId)
	{
		// Despite its name, mailId is a list index here; out-of-range values give null.
		if(mailId < 0 || mailId >= list.Count)
		{
			return null;
		}
		return list[mailId];
		
	}

	// 根据id取出MailVo
    public MailVo GetMailVoById(string mailId)
	{
        if(!dicList.ContainsKey(mailId))
            return null;
        return dicList[mailId];
	}
	
	public int GetMailIndexById(string mailId)
	{
		return list.FindIndex(mail => mail.id == mailId);
	}
	
    public int GetCount()
	{
		return list.Count;
	}

	// 从邮箱列表中删除条目
	public void RemoveMail(string mailId)
	{
		if(dicList.ContainsKey(mailId))
		{
			MailVo vo = dicList[mailId];
			list.Remove(vo);
			dicList.Remove(mailId);
		}
	}
}
