/*
 * Builds a signed request URL from the request's parameters. Keys are sorted and joined as
 * key=value pairs, and the unescaped string plus a secret key is hashed to a hex MD5 signature.
 * The URL-escaped pairs and that signature are then written to SendUrl. TimeStamp gives whole
 * seconds since the Unix epoch in UTC.
 */
using LitJson;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using RallaLia.Http;

public class HttpSignedSendBase : HttpBase
{
   

    protected int TimeStamp()
    {
        TimeSpan t = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return (int)t.TotalSeconds;
    }



    /****
     * 对参数的key 排序 ， 将参数编码成字符串
     */
    public override void Encode()
    {

        // Dictionary排序
        ArrayList akeys = new ArrayList(m_sendHashData.Keys);
        // Sorting makes the signed string independent of the dictionary's order, so the server can
        // rebuild it.
        akeys.Sort();

        var builder = new StringBuilder();
        var tembuilder = new StringBuilder();
        for (int i = 0; i < akeys.Count; i++)
        {
            if (i > 0)
            {
                builder.Append("&");
                tembuilder.Append("&");
            }
            builder.Append(akeys[i].ToString());
            tembuilder.Append(akeys[i].ToString());

            builder.Append('=');
            tembuilder.Append('=');

            builder.Append(m_sendHashData[akeys[i]].ToString());

            tembuilder.Append(WWW.EscapeURL(m_sendHashData[akeys[i]].ToString()));
        }

        // The hash covers the unescaped values and the URL carries the escaped ones. For a=1 and
        // b=2 it hashes "a=1&b=2" plus the key and yields url?a=1&b=2&sign= followed by 32
        // lowercase hex digits.
        string tempKey = builder + strEncryptKey;
        var md5Hash = md5.ComputeHash(Encoding.UTF8.GetBytes(tempKey));
        var sb = new StringBuilder();
        for (int i = 0; i < md5Hash.Length; i++)
            sb.Append(md5Hash[i].ToString("x2"));
        string sign = sb.ToString();
        string Url = string.Format("{0}?{1}&sign={2}", url, tembuilder, sign);

        SendUrl = Url;
    }
}
