/*
 * Mail list split three ways by id: all mails, unread mails, and everything else. A null ByteArray
 * yields an empty model, which MailManager fills page by page. Otherwise the constructor reads a
 * count and that many MailItemModel records.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailModel
{
    public uint count;
    public Dictionary<uint, MailItemModel> mailListMap;
    public Dictionary<uint, MailItemModel> mailUnReadListMap;
    public Dictionary<uint, MailItemModel> mailReadListMap;

    public MailModel(ByteArray data)
    {
        count = 0;
        mailListMap = new Dictionary<uint, MailItemModel>();
        mailUnReadListMap = new Dictionary<uint, MailItemModel>();
        mailReadListMap = new Dictionary<uint, MailItemModel>();
        if (data == null)
        {
            return;
        }
        count = data.ReadUnsignedInt();
        for (int i = 0; i < count; i++)
        {
            MailItemModel mailItemModel = new MailItemModel(data);
            mailListMap.Add(mailItemModel.mailId, mailItemModel);
            // READ and REWARD_GET both go into mailReadListMap, so every mail is in mailListMap
            // and in exactly one of the other two maps.
            if (mailItemModel.mailState == MailStateConst.UN_READ)
            {
                mailUnReadListMap.Add(mailItemModel.mailId, mailItemModel);
            }
            else
            {
                mailReadListMap.Add(mailItemModel.mailId, mailItemModel);
            }
        }
    }


}
