using System.Collections.Generic;
using Xunit;

public class MailChatJobTests
{
    static MailList Page(params ulong[] createdAt)
    {
        var mails = new List<MailVo>();
        foreach (ulong t in createdAt)
        {
            mails.Add(new MailVo { id = "m" + t, createdAt = t });
        }
        var page = new MailList();
        page.SetData(mails);
        return page;
    }

    // Pages read from the mail store merge newest first, a mail on two pages kept once.
    [Fact]
    public void MailPagesMergeNewestFirst()
    {
        var box = new MailList();
        box.AddData(Page(30, 20));
        box.AddData(Page(20, 50, 10));

        Assert.Equal(4, box.GetCount());
        Assert.Equal(0, box.GetMailIndexById("m50"));
        Assert.Equal(3, box.GetMailIndexById("m10"));
        Assert.Null(box.GetMailVoByIndex(4));
    }
}
