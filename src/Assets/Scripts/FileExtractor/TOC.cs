/*
 * Directory tree of a disc table of contents: TOC holds a directory list, and each TocDir holds
 * name, addresses and a file list. TocDir and TocFile inherit from TOC, so every instance also
 * gets its own empty Directories list.
 */
using System;
using System.Collections.Generic;

namespace FileExtractor
{
public class TOC
{
    public IList<TocDir> Directories;

    public TOC()
    {
        Directories = new List<TocDir>();
    }
}

public class TocDir : TOC
{
    public int NameSize;
    public int EArecordLength;
    public int DirBlockAddress;
    public int ParentDirNr;
    public string DirectoryName;
    public IList<TocFile> Files;

    public TocDir()
    {
        Files = new List<TocFile>();
    }
}

public class TocFile : TOC
{
    public int B01;
    public int B02;
    public int B07;
    public int B15;
    public DateTime B19;
    public int B26;
    public int B27;
    public int B31;
    public int B33;
    public string B34;
    public int B34n;
    public int B38n;
    public int B42n;
}
}
