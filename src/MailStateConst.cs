/*
 * Mail state values as read from each mail record's state field.
 */
using UnityEngine;

public class MailStateConst
{
    public const uint UN_READ = 0;
    public const uint READ = 1;
    public const uint REWARD_GET = 2;
}
