/*
 * A plain data holder whose public integer, string and DateTime fields have no methods or
 * constructor, so each field keeps its type's default until set.
 */
using System;

namespace FileExtractor
{

public class DiscLabel
{
    public int B001;
    public string B002;
    public int B007;
    public int B008;
    public string B009;
    public string B041;
    public int B085;
    public int B089;
    public int B123;
    public int B127;
    public int B131;
    public int B137;
    public int B149;
    public string B191;
    public string B319;
    public string B447;
    public string B575;
    public string B703;
    public string B740;
    public string B777;
    /// <summary>
    /// Unset DateTime fields read as DateTime.MinValue; unset strings read as null.
    /// </summary>
    public DateTime B814;
    public DateTime B831;
    public DateTime B848;
    public DateTime B865;
    public int B882;
}
}
