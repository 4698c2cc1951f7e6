/*
 * Error codes whose Description attributes carry the two-digit strings "01" to "04", one per
 * member in declaration order.
 */
using System.ComponentModel;
namespace Communication
{
    public enum ErrorCategory
    {
        [Description("01")]Unknown,         //未知错误

        [Description("02")]InvalidSign,     //非法签名

        [Description("03")]NoInfluenceRecord,//没有影响记录

        [Description("04")]AlreadyExists,   //已经存在
    }
}
