/*
 * Builds a config table's bytes and checks that two NameConf rows read back in order through one
 * shared BinayUtil.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace Game.Tests
{
    /// <summary>Binary config tables as the client reads them: a row count, then fixed-size rows.</summary>
    public class ConfTests
    {
        internal static byte[] Table(int rows, params object[] fields)
        {
            // The row count leads as a four-byte int in the machine's byte order.
            var bytes = new List<byte>(BitConverter.GetBytes(rows));
            for (int i = 0; i < fields.Length; i += 2)
            {
                var s = Encoding.UTF8.GetBytes((string)fields[i]);
                // A zero-filled slot pads short text; text longer than its slot makes Array.Copy
                // throw.
                var slot = new byte[(int)fields[i + 1]];
                Array.Copy(s, slot, s.Length);
                bytes.AddRange(slot);
            }
            return bytes.ToArray();
        }

        [Fact]
        public void NameRowsReadInFixedSlotsWithTrailingZerosTrimmed()
        {
            // Each character is 3 UTF-8 bytes, so 李 fills half its 6-byte slot and 小侠 half its 12.
            byte[] bytes = Table(2, "李", 6, "明", 6, "王", 6, "", 6, "小侠", 12,
                                    "赵", 6, "", 6, "钱", 6, "丽", 6, "", 12);
            var bu = new BinayUtil(bytes);
            var first = new NameConf();
            first.Read(bytes, bu);
            var second = new NameConf();
            second.Read(bytes, bu);
            Assert.Equal("李", first.BoyName_1);
            Assert.Equal("明", first.BoyName_2);
            // An all-zero slot reads as an empty string.
            Assert.Equal(string.Empty, first.GrilName_2);
            Assert.Equal("小侠", first.nickName);
            Assert.Equal("赵", second.BoyName_1);
            Assert.Equal("丽", second.GrilName_2);
        }
    }
}
