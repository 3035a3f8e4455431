using System.Collections.Generic;
using UnityEngine;

namespace FileExtractor
{
  public partial class ExtractData
  {
    public static IList<Asset> Level2(string fileName, byte[] fileData, byte[] fileData2)
    {
      fileData = Functions.GetSectorsData(fileData);
      fileData2 = Functions.GetSectorsData(fileData2);
      int offset1 = Parser.ArrayToInt(Functions.GetNBytes(fileData, 0, 2));
      IList<IList<int>> list1 = new List<IList<int>>();
      int offset2 = 2048;
      for (int index = 0; index < offset1; ++index)
      {
        int length = Parser.ArrayToInt(Functions.GetNBytes(fileData, index * 4 + 2, 4));
        IList<int> objList = new List<int>();
        objList.Add(offset2);
        objList.Add(length);
        list1.Add(objList);
        if (length % 2048 > 0)
          length += 2048 - length % 2048;
        offset2 += length;
      }
      int count2 = Parser.ArrayToInt(Functions.GetNBytes(fileData2, 0, 2));
      IList<IList<int>> list2 = new List<IList<int>>();
      int num = 2048;
      for (int index = 0; index < count2; ++index)
      {
        int length = Parser.ArrayToInt(Functions.GetNBytes(fileData2, index * 4 + 2, 4));
        IList<int> objList = new List<int>();
        objList.Add(num);
        objList.Add(length);
        list2.Add(objList);
        if (length % 2048 > 0)
          length += 2048 - length % 2048;
        num += length;
      }
      IList<Dictionary<int, byte[]>> empty1 = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData, list1[0][0] + 120, 768), 128, false);
      IList<Dictionary<int, byte[]>> empty2 = Parser.DataBlockToColorTables(Functions.GetNBytes(fileData2, list2[0][0] + 120, 768), 128, false);
      int offset3 = 0;
      int length1 = 960 * 7;
      byte[] nbytes1 = Functions.GetNBytes(fileData, list1[1][0] + offset3, length1);
      int num1 = offset3 + length1;
      int index1 = 5820;
      int length2 = 110524;
      byte[] nbytes2 = Functions.GetNBytes(fileData, list1[2][0] + index1, length2);
      int num2 = index1 + length2;
      int length3 = 120;
      byte[] nbytes3 = Functions.GetNBytes(fileData, list1[2][0] + num2, length3);
      int num4 = num2 + length3;
      byte[] nbytes4 = Functions.GetNBytes(fileData, list1[2][0] + num4, length3);
      int num5 = num4 + length3;
      byte[] nbytes5 = Functions.GetNBytes(fileData, list1[2][0] + num5, length3);
      int num6 = num5 + length3;
      byte[] nbytes6 = Functions.GetNBytes(fileData, list1[2][0] + num6, length3);
      int num7 = num6 + length3;
      byte[] nbytes7 = Functions.GetNBytes(fileData, list1[2][0] + num7, length3);
      int num8 = num7 + length3;
      byte[] nbytes8 = Functions.GetNBytes(fileData, list1[2][0] + num8, length3);
      int num9 = num8 + length3;
      byte[] nbytes9 = Functions.GetNBytes(fileData, list1[2][0] + num9, length3);
      int num10 = num9 + length3;
      byte[] nbytes10 = Functions.GetNBytes(fileData, list1[2][0] + num10, length3);
      int num11 = num10 + length3;
      byte[] nbytes11 = Functions.GetNBytes(fileData, list1[2][0] + num11, length3);
      int num12 = num11 + length3;
      byte[] nbytes12 = Functions.GetNBytes(fileData, list1[2][0] + num12, length3);
      int num13 = num12 + length3;
      int length4 = 1514;
      byte[] nbytes13 = Functions.GetNBytes(fileData, list1[2][0] + num13, length4);
      int num14 = num13 + length4;
      int length5 = 120;
      int num15 = num14 + length5;
      int num16 = num15 + length5;
      int num17 = num16 + length5;
      byte[] nbytes14 = Functions.GetNBytes(fileData, list1[2][0] + num17, length5);
      int num18 = num17 + length5;
      byte[] nbytes15 = Functions.GetNBytes(fileData, list1[2][0] + num18, length5);
      int num19 = num18 + length5;
      byte[] nbytes16 = Functions.GetNBytes(fileData, list1[2][0] + num19, length5);
      int num20 = num19 + length5;
      byte[] nbytes17 = Functions.GetNBytes(fileData, list1[2][0] + num20, length5);
      int num21 = num20 + length5;
      int num22 = num21 + length5;
      int length6 = 23224;
      byte[] nbytes18 = Functions.GetNBytes(fileData, list1[2][0] + num22, length6);
      int num23 = num22 + length6;
      int length7 = 20188;
      byte[] nbytes19 = Functions.GetNBytes(fileData, list1[2][0] + num23, length7);
      int num24 = num23 + length7;
      int length8 = 22964;
      byte[] nbytes20 = Functions.GetNBytes(fileData, list1[2][0] + num24, length8);
      int num25 = num24 + length8;
      byte[] nbytes21 = Functions.GetNBytes(fileData, list1[2][0] + num25, list1[2][1] - num25);
      int index2 = 2672;
      int length9 = 15148;
      byte[] nbytes22 = Functions.GetNBytes(fileData, list1[3][0] + index2, length9);
      int num26 = index2 + length9;
      int length10 = 15270;
      byte[] nbytes23 = Functions.GetNBytes(fileData, list1[3][0] + num26, length10);
      int num27 = num26 + length10;
      int length11 = 15240;
      byte[] nbytes24 = Functions.GetNBytes(fileData, list1[3][0] + num27, length11);
      int num28 = num27 + length11;
      int length12 = 10830;
      byte[] nbytes25 = Functions.GetNBytes(fileData, list1[3][0] + num28, length12);
      int num29 = num28 + length12;
      int length13 = 28352;
      byte[] nbytes26 = Functions.GetNBytes(fileData, list1[3][0] + num29, length13);
      int num30 = num29 + length13;
      int length14 = 1600;
      byte[] nbytes27 = Functions.GetNBytes(fileData, list1[3][0] + num30, length14);
      int num31 = num30 + length14;
      byte[] nbytes28 = Functions.GetNBytes(fileData, list1[3][0] + num31, length14);
      int num32 = num31 + length14;
      byte[] nbytes29 = Functions.GetNBytes(fileData, list1[3][0] + num32, length14);
      int num33 = num32 + length14;
      byte[] nbytes30 = Functions.GetNBytes(fileData, list1[3][0] + num33, length14);
      int num34 = num33 + length14;
      byte[] nbytes31 = Functions.GetNBytes(fileData, list1[3][0] + num34, length14);
      int num35 = num34 + length14;
      byte[] nbytes32 = Functions.GetNBytes(fileData, list1[3][0] + num35, length14);
      int num36 = num35 + length14;
      byte[] nbytes33 = Functions.GetNBytes(fileData, list1[3][0] + num36, length14);
      int num37 = num36 + length14;
      byte[] nbytes34 = Functions.GetNBytes(fileData, list1[3][0] + num37, length14);
      int num38 = num37 + length14;
      byte[] nbytes35 = Functions.GetNBytes(fileData, list1[3][0] + num38, length14);
      int num39 = num38 + length14;
      byte[] nbytes36 = Functions.GetNBytes(fileData, list1[3][0] + num39, length14);
      int num40 = num39 + length14;
      byte[] nbytes37 = Functions.GetNBytes(fileData, list1[3][0] + num40, length14);
      int num41 = num40 + length14;
      byte[] nbytes38 = Functions.GetNBytes(fileData, list1[3][0] + num41, length14);
      int num42 = num41 + length14;
      byte[] nbytes39 = Functions.GetNBytes(fileData, list1[3][0] + num42, length14);
      int num43 = num42 + length14;
      byte[] nbytes40 = Functions.GetNBytes(fileData, list1[3][0] + num43, length14);
      int num44 = num43 + length14;
      byte[] nbytes41 = Functions.GetNBytes(fileData, list1[3][0] + num44, length14);
      int num45 = num44 + length14;
      byte[] nbytes42 = Functions.GetNBytes(fileData, list1[3][0] + num45, length14);
      int num46 = num45 + length14;
      int length15 = 400;
      byte[] nbytes43 = Functions.GetNBytes(fileData, list1[3][0] + num46, length15);
      int num47 = num46 + length15;
      byte[] nbytes44 = Functions.GetNBytes(fileData, list1[3][0] + num47, length15);
      int num48 = num47 + length15;
      byte[] nbytes45 = Functions.GetNBytes(fileData, list1[3][0] + num48, length15);
      int num49 = num48 + length15;
      byte[] nbytes46 = Functions.GetNBytes(fileData, list1[3][0] + num49, length15);
      int num50 = num49 + length15;
      byte[] nbytes47 = Functions.GetNBytes(fileData, list1[3][0] + num50, length15);
      int num51 = num50 + length15;
      byte[] nbytes48 = Functions.GetNBytes(fileData, list1[3][0] + num51, length15);
      int num52 = num51 + length15;
      byte[] nbytes49 = Functions.GetNBytes(fileData, list1[3][0] + num52, length15);
      int num53 = num52 + length15;
      byte[] nbytes50 = Functions.GetNBytes(fileData, list1[3][0] + num53, length15);
      int num54 = num53 + length15;
      byte[] nbytes55 = Functions.GetNBytes(fileData, list1[3][0] + num54, length15);
      int num56 = num54 + length15;
      int length16 = 21320;
      byte[] nbytes51 = Functions.GetNBytes(fileData, list1[3][0] + num56, length16);
      int num55 = num56 + length16;
      byte[] nbytes52 = Functions.GetNBytes(fileData, list1[3][0] + num55, list1[3][1] - num55);
      byte[] nbytes53 = Functions.GetNBytes(fileData, list1[4][0], list1[4][1]);
      int index3 = 176780;
      byte[] nbytes54 = Functions.GetNBytes(fileData2, list2[3][0] + index3, list2[3][1] - index3);
      IList<bool> objList1 = new List<bool>();
      for (int index4 = 0; index4 <= 2000; ++index4)
        objList1.Add(false);
      foreach (int index4 in new List<int>()
      {
        1,
        3,
        4,
        6,
        8,
        10,
        12,
        14,
        16,
        18,
        19
      })
        objList1[index4] = true;
      IList<bool> objList2 = new List<bool>();
      for (int index4 = 0; index4 <= 2000; ++index4)
        objList2.Add(false);
      foreach (int index4 in new List<int>()
      {
        1,
        3,
        5,
        7,
        9,
        11,
        13
      })
        objList2[index4] = true;
      IList<bool> objList3 = new List<bool>();
      for (int index4 = 0; index4 <= 2000; ++index4)
        objList3.Add(false);
      IList<int> intList1 = new List<int>()
      {
        12,
        20,
        69,
        100,
        107,
        120,
        126
      };
      for (int index4 = 0; index4 <= 3; ++index4)
        intList1.Add(index4);
      for (int index4 = 22; index4 <= 68; index4 += 2)
        intList1.Add(index4);
      for (int index4 = 71; index4 <= 81; index4 += 2)
        intList1.Add(index4);
      foreach (int index4 in intList1)
        objList3[index4] = true;
      IList<bool> objList4 = new List<bool>();
      for (int index4 = 0; index4 <= 20; ++index4)
        objList4.Add(false);
      foreach (int index4 in new List<int>()
      {
        20
      })
        objList4[index4] = true;
      IList<bool> objList5 = new List<bool>();
      for (int index4 = 0; index4 <= 20; ++index4)
        objList5.Add(false);
      IList<int> intList2 = new List<int>();
      for (int index4 = 0; index4 <= 11; ++index4)
        intList2.Add(index4);
      foreach (int index4 in intList2)
        objList5[index4] = true;
      IList<bool> objList6 = new List<bool>();
      for (int index4 = 0; index4 <= 50; ++index4)
        objList6.Add(false);
      foreach (int index4 in new List<int>()
      {
        0,
        8,
        14,
        27,
        39,
        47
      })
        objList6[index4] = true;
      IList<bool> objList7 = new List<bool>();
      for (int index4 = 0; index4 <= 150; ++index4)
        objList7.Add(false);
      IList<int> intList3 = new List<int>()
      {
        0,
        7,
        17,
        18,
        25,
        42,
        43,
        57,
        88,
        109,
        110,
        115,
        132,
        138,
        144,
        146
      };
      for (int index4 = 27; index4 <= 41; index4 += 2)
        intList3.Add(index4);
      for (int index4 = 65; index4 <= 87; index4 += 2)
        intList3.Add(index4);
      foreach (int index4 in intList3)
        objList7[index4] = true;
      IList<bool> objList8 = new List<bool>();
      for (int index4 = 0; index4 <= 200; ++index4)
        objList8.Add(false);
      IList<int> intList4 = new List<int>()
      {
        21,
        23,
        25,
        27,
        29,
        31,
        33,
        35,
        37
      };
      for (int index4 = 0; index4 <= 19; ++index4)
        intList4.Add(index4);
      for (int index4 = 39; index4 <= 200; ++index4)
        intList4.Add(index4);
      foreach (int index4 in intList4)
        objList8[index4] = true;
      IList<SpriteConcatenationData> objList9 = new List<SpriteConcatenationData>();
      SpriteConcatenationData concatenationData1 = new SpriteConcatenationData();
      concatenationData1.Mode = 'V';
      for (int index4 = 0; index4 <= 500; ++index4)
      {
        concatenationData1.LstNrSprites.Add(4);
        concatenationData1.LstDimensions.Add(new List<int>()
        {
          20,
          20
        });
      }
      objList9.Add(concatenationData1);
      IList<SpriteConcatenationData> objList10 = new List<SpriteConcatenationData>();
      SpriteConcatenationData concatenationData2 = new SpriteConcatenationData();
      concatenationData2.Mode = 'V';
      for (int index4 = 0; index4 <= 0; ++index4)
      {
        concatenationData2.LstNrSprites.Add(2);
        concatenationData2.LstDimensions.Add(new List<int>()
        {
          30,
          60
        });
      }
      concatenationData2.Mode = 'V';
      for (int index4 = 1; index4 <= 25; ++index4)
      {
        concatenationData2.LstNrSprites.Add(1);
        concatenationData2.LstDimensions.Add(new List<int>()
        {
          -1,
          -1
        });
      }
      objList10.Add(concatenationData2);
      IList<SpriteConcatenationData> objList11 = new List<SpriteConcatenationData>();
      SpriteConcatenationData concatenationData3 = new SpriteConcatenationData();
      concatenationData3.Mode = 'V';
      for (int index4 = 0; index4 <= 19; ++index4)
      {
        concatenationData3.LstNrSprites.Add(2);
        concatenationData3.LstDimensions.Add(new List<int>()
        {
          33,
          60
        });
      }
      objList11.Add(concatenationData3);
      IList<int> intList5 = new List<int>();
      for (int index4 = 0; index4 <= 1025; ++index4)
        intList5.Add(1);
      IList<int> intList6 = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        intList6.Add(0);
      IList<int> intList7 = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        intList7.Add(0);
      IList<int> intList8 = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        intList8.Add(0);
      IList<int> intList9 = new List<int>();
      for (int index4 = 0; index4 <= 20; ++index4)
        intList9.Add(0);
      IList<int> intList10 = new List<int>();
      for (int index4 = 0; index4 <= 90; ++index4)
        intList10.Add(0);
      IList<int> intList11 = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        intList11.Add(0);
      IList<int> intList12 = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        intList12.Add(0);
      IList<int> intList13 = new List<int>();
      for (int index4 = 0; index4 <= 20; ++index4)
        intList13.Add(0);
      IList<int> intList14 = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        intList14.Add(0);
      IList<int> intList15 = new List<int>();
      for (int index4 = 0; index4 <= 50; ++index4)
        intList15.Add(0);
      IList<int> intList16 = new List<int>();
      for (int index4 = 0; index4 <= 20; ++index4)
        intList16.Add(0);
      IList<int> intList17 = new List<int>();
      for (int index4 = 0; index4 <= 120; ++index4)
        intList17.Add(0);
      IList<int> intList18 = new List<int>();
      for (int index4 = 0; index4 <= 10; ++index4)
        intList18.Add(0);
      IList<ImgResize> lstResizes1 = new List<ImgResize>();
      for (int index4 = 0; index4 <= 1; ++index4)
        lstResizes1.Add(new ImgResize());
      lstResizes1.Add(new ImgResize(0, 1, 0, 0));
      lstResizes1.Add(new ImgResize(0, 0, 2, 0));
      lstResizes1.Add(new ImgResize(0, 0, 5, 0));
      lstResizes1.Add(new ImgResize(0, 2, 9, 0));
      lstResizes1.Add(new ImgResize(0, 0, 5, 0));
      lstResizes1.Add(new ImgResize(0, 0, 2, 0));
      lstResizes1.Add(new ImgResize());
      IList<ImgResize> lstResizes2 = new List<ImgResize>();
      lstResizes2.Add(new ImgResize());
      lstResizes2.Add(new ImgResize(0, 0, 2, 0));
      lstResizes2.Add(new ImgResize(0, 0, 5, 0));
      lstResizes2.Add(new ImgResize(0, 0, 9, 0));
      lstResizes2.Add(new ImgResize(0, 0, 5, 0));
      lstResizes2.Add(new ImgResize(0, 0, 2, 0));
      lstResizes2.Add(new ImgResize());
      IList<ImgResize> lstResizes3 = new List<ImgResize>();
      lstResizes3.Add(new ImgResize(0, 0, 1, 0));
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize(0, 0, 1, 0));
      lstResizes3.Add(new ImgResize(0, 4, 1, 0));
      lstResizes3.Add(new ImgResize(0, 4, 0, 0));
      lstResizes3.Add(new ImgResize(0, 4, 0, 0));
      lstResizes3.Add(new ImgResize(0, 3, 0, 0));
      lstResizes3.Add(new ImgResize(0, 2, 0, 0));
      lstResizes3.Add(new ImgResize(0, 1, 0, 0));
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize(0, 0, 1, 0));
      lstResizes3.Add(new ImgResize());
      lstResizes3.Add(new ImgResize());
      IList<ImgResize> lstResizes4 = new List<ImgResize>();
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 0, 0));
      lstResizes4.Add(new ImgResize(0, 3, 0, 0));
      lstResizes4.Add(new ImgResize(0, 5, 0, 0));
      lstResizes4.Add(new ImgResize(0, 6, 0, 0));
      lstResizes4.Add(new ImgResize(0, 5, 0, 0));
      lstResizes4.Add(new ImgResize(0, 3, 0, 0));
      lstResizes4.Add(new ImgResize(0, 1, 0, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 2, 0, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 1, 0));
      lstResizes4.Add(new ImgResize(0, 2, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 1, 0));
      lstResizes4.Add(new ImgResize(0, 2, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 1, 0));
      lstResizes4.Add(new ImgResize(0, 2, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize(0, 0, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 1, 0));
      lstResizes4.Add(new ImgResize(0, 2, 1, 0));
      lstResizes4.Add(new ImgResize(-14, 0, 0, -15));
      lstResizes4.Add(new ImgResize(-7, 0, 0, -16));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(-11, 0, 0, -9));
      lstResizes4.Add(new ImgResize(0, 13, 12, 0));
      lstResizes4.Add(new ImgResize(0, 10, 10, 0));
      lstResizes4.Add(new ImgResize(0, 8, 7, 0));
      lstResizes4.Add(new ImgResize(0, 5, 4, 0));
      lstResizes4.Add(new ImgResize(0, 2, 2, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 3, 0, 0));
      lstResizes4.Add(new ImgResize(0, 2, 0, 0));
      lstResizes4.Add(new ImgResize(0, 1, 0, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 1, 0, 0));
      lstResizes4.Add(new ImgResize(0, 2, 0, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize(0, 4, 5, 0));
      lstResizes4.Add(new ImgResize(0, 3, 3, 0));
      lstResizes4.Add(new ImgResize(0, 2, 2, 0));
      lstResizes4.Add(new ImgResize(0, 1, 1, 0));
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      lstResizes4.Add(new ImgResize());
      IList<ImgResize> lstResizes5 = new List<ImgResize>();
      lstResizes5.Add(new ImgResize(0, 5, 0, 0));
      lstResizes5.Add(new ImgResize(0, 4, 0, 0));
      lstResizes5.Add(new ImgResize(0, 3, 0, 0));
      lstResizes5.Add(new ImgResize(0, 2, 0, 0));
      lstResizes5.Add(new ImgResize());
      lstResizes5.Add(new ImgResize());
      lstResizes5.Add(new ImgResize());
      lstResizes5.Add(new ImgResize());
      lstResizes5.Add(new ImgResize());
      lstResizes5.Add(new ImgResize());
      IList<ImgResize> lstResizes6 = new List<ImgResize>();
      lstResizes6.Add(new ImgResize(0, 5, 0, 0));
      lstResizes6.Add(new ImgResize(0, 4, 0, 0));
      lstResizes6.Add(new ImgResize(0, 3, 2, 0));
      lstResizes6.Add(new ImgResize(0, 2, 5, 0));
      lstResizes6.Add(new ImgResize(0, 0, 5, 0));
      lstResizes6.Add(new ImgResize());
      lstResizes6.Add(new ImgResize(0, 0, 1, 0));
      lstResizes6.Add(new ImgResize(0, 0, 3, 0));
      lstResizes6.Add(new ImgResize(0, 0, 6, 0));
      lstResizes6.Add(new ImgResize(0, 0, 6, 0));
      IList<ImgResize> lstResizes7 = new List<ImgResize>();
      lstResizes7.Add(new ImgResize(0, 2, 0, 0));
      lstResizes7.Add(new ImgResize(0, 1, 0, 0));
      lstResizes7.Add(new ImgResize());
      lstResizes7.Add(new ImgResize());
      lstResizes7.Add(new ImgResize());
      IList<ImgResize> lstResizes8 = new List<ImgResize>();
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 1, 0, 0));
      lstResizes8.Add(new ImgResize(0, 2, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize(0, 4, 0, 0));
      lstResizes8.Add(new ImgResize(0, 4, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 7, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 7, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 7, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 7, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 7, 0, 0));
      lstResizes8.Add(new ImgResize(0, 5, 0, 0));
      lstResizes8.Add(new ImgResize(0, 4, 0, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      lstResizes8.Add(new ImgResize(0, 2, 0, 0));
      lstResizes8.Add(new ImgResize(0, 1, 0, 0));
      lstResizes8.Add(new ImgResize(0, 1, 0, 0));
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize());
      lstResizes8.Add(new ImgResize(0, 0, 4, 0));
      lstResizes8.Add(new ImgResize(0, 0, 4, 0));
      lstResizes8.Add(new ImgResize(0, 1, 3, 0));
      lstResizes8.Add(new ImgResize(0, 2, 3, 0));
      lstResizes8.Add(new ImgResize(0, 3, 2, 0));
      lstResizes8.Add(new ImgResize(0, 3, 1, 0));
      lstResizes8.Add(new ImgResize(0, 3, 0, 0));
      IList<ImgResize> lstResizes9 = new List<ImgResize>()
      {
        new ImgResize(),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 5, 0, 0),
        new ImgResize(0, 3, 2, 0),
        new ImgResize(0, 1, 2, 0),
        new ImgResize(0, 0, 2, 0),
        new ImgResize(0, 1, 2, 0),
        new ImgResize(0, 2, 2, 0),
        new ImgResize(0, 4, 2, 0),
        new ImgResize(0, 5, 2, 0)
      };
      IList<ImgResize> lstResizes10 = new List<ImgResize>();
      lstResizes10.Add(new ImgResize(0, 4, 0, 0));
      lstResizes10.Add(new ImgResize(0, 3, 1, 0));
      lstResizes10.Add(new ImgResize(0, 2, 2, 0));
      lstResizes10.Add(new ImgResize(0, 2, 3, 0));
      lstResizes10.Add(new ImgResize(0, 1, 4, 0));
      lstResizes10.Add(new ImgResize(0, 0, 5, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 0, 3, 0));
      lstResizes10.Add(new ImgResize(0, 1, 2, 0));
      lstResizes10.Add(new ImgResize(0, 2, 1, 0));
      lstResizes10.Add(new ImgResize(0, 3, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 1, 0));
      lstResizes10.Add(new ImgResize(0, 1, 2, 0));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(2, 2, 2, 1));
      lstResizes10.Add(new ImgResize(2, 1, 2, 1));
      lstResizes10.Add(new ImgResize(2, 2, 2, 2));
      lstResizes10.Add(new ImgResize(3, 1, 5, 1));
      lstResizes10.Add(new ImgResize(1, 2, 1, 2));
      lstResizes10.Add(new ImgResize(2, 1, 3, 1));
      lstResizes10.Add(new ImgResize(2, 1, 2, 1));
      lstResizes10.Add(new ImgResize(2, 6, 2, 1));
      lstResizes10.Add(new ImgResize(2, 2, 2, 1));
      lstResizes10.Add(new ImgResize(2, 3, 2, 2));
      lstResizes10.Add(new ImgResize(0, 0, 0, -1));
      lstResizes10.Add(new ImgResize(0, 0, 0, -4));
      lstResizes10.Add(new ImgResize(0, 0, 0, -1));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 0, 0));
      lstResizes10.Add(new ImgResize(-7, 0, 0, -7));
      lstResizes10.Add(new ImgResize(-7, 0, 0, -6));
      lstResizes10.Add(new ImgResize(-4, 0, 0, -4));
      lstResizes10.Add(new ImgResize(-3, 0, 0, -3));
      lstResizes10.Add(new ImgResize(-4, 4, 3, -3));
      lstResizes10.Add(new ImgResize(-4, 3, 2, -3));
      lstResizes10.Add(new ImgResize(-4, 2, 1, -3));
      lstResizes10.Add(new ImgResize(-4, 0, 0, -3));
      lstResizes10.Add(new ImgResize(-4, 0, 0, -3));
      lstResizes10.Add(new ImgResize(-4, 0, 0, -3));
      lstResizes10.Add(new ImgResize(-4, 0, 0, -3));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 0, 1, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 0, 1, 0));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 0, 1, 0));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 0, 2, 0));
      lstResizes10.Add(new ImgResize(0, 0, 2, 0));
      lstResizes10.Add(new ImgResize(0, 0, 1, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize(0, 4, 9, 0));
      lstResizes10.Add(new ImgResize(0, 3, 7, 0));
      lstResizes10.Add(new ImgResize(0, 2, 5, 0));
      lstResizes10.Add(new ImgResize(0, 1, 3, 0));
      lstResizes10.Add(new ImgResize(0, 0, 1, 0));
      lstResizes10.Add(new ImgResize(0, 1, 0, 0));
      lstResizes10.Add(new ImgResize(0, 2, 1, 0));
      lstResizes10.Add(new ImgResize(0, 3, 3, 0));
      lstResizes10.Add(new ImgResize(0, 4, 2, 0));
      lstResizes10.Add(new ImgResize(0, 3, 5, 0));
      lstResizes10.Add(new ImgResize(0, 2, 5, 0));
      lstResizes10.Add(new ImgResize(0, 1, 4, 0));
      lstResizes10.Add(new ImgResize(0, 2, 5, 0));
      lstResizes10.Add(new ImgResize(0, 3, 7, 0));
      lstResizes10.Add(new ImgResize(0, 4, 9, 0));
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      lstResizes10.Add(new ImgResize());
      IList<ImgResize> lstResizes11 = new List<ImgResize>();
      lstResizes11.Add(new ImgResize(0, 5, 6, 0));
      lstResizes11.Add(new ImgResize(0, 4, 5, 0));
      lstResizes11.Add(new ImgResize(0, 3, 3, 0));
      lstResizes11.Add(new ImgResize(0, 2, 1, 0));
      lstResizes11.Add(new ImgResize());
      lstResizes11.Add(new ImgResize());
      lstResizes11.Add(new ImgResize());
      lstResizes11.Add(new ImgResize());
      lstResizes11.Add(new ImgResize());
      lstResizes11.Add(new ImgResize());
      OptionalActions objAction1 = new OptionalActions(objList9);
      OptionalActions CurrentActions1 = new OptionalActions(objList10, objList1, lstResizes1);
      CurrentActions1.WallNumber = 1;
      OptionalActions currentActions1 = new OptionalActions(objList2, lstResizes2);
      OptionalActions CurrentActions2 = new OptionalActions(lstResizes3);
      OptionalActions currentActions2 = new OptionalActions(objList3, lstResizes4);
      OptionalActions CurrentActions3 = new OptionalActions(lstResizes5);
      OptionalActions currentActions3 = new OptionalActions(lstResizes6);
      OptionalActions CurrentActions4 = new OptionalActions(objList11, objList4);
      OptionalActions currentActions4 = new OptionalActions(objList5, lstResizes7);
      OptionalActions CurrentActions5 = new OptionalActions(objList6, lstResizes8);
      OptionalActions optionalActions1 = new OptionalActions(lstResizes9);
      OptionalActions currentActions5 = new OptionalActions(objList7, lstResizes10);
      currentActions5.SludgerData = new SludgerData(14, 6, 7, 8, 9, 10, 11, 12, 13);
      OptionalActions CurrentActions6 = new OptionalActions(objList8, lstResizes11);
      Dictionary<int, IList<ActiveColor>> dctLstActiveColors1 = new Dictionary<int, IList<ActiveColor>>();
      IList<ActiveColor> objList12 = new List<ActiveColor>()
      {
        new ActiveColor(125, new List<int>()
        {
          48,
          49,
          50,
          51,
          52,
          53,
          54,
          55,
          56,
          57,
          58,
          59,
          60,
          61,
          62,
          63
        })
      };
      dctLstActiveColors1.Add(712, objList12);
      IList<ActiveColor> objList13 = new List<ActiveColor>()
      {
        new ActiveColor(126, new List<int>()
        {
          63,
          62,
          61,
          60,
          59,
          58,
          57,
          56,
          55,
          54,
          53,
          52,
          51,
          50,
          49,
          48
        })
      };
      dctLstActiveColors1.Add(772, objList13);
      objAction1.DctLstActiveColors = dctLstActiveColors1;
      IList<Asset> objList14 = Decode.CompiledSprite("batch 2-1 - {0}.bmp", nbytes2, empty1, intList5, objAction1);
      IList<Asset> objList15 = Decode.CompiledSprite("batch 2-2 - {0}.bmp", nbytes13, empty1, intList6);
      IList<Asset> objList16 = Decode.CompiledSprite("batch 2-3 - {0}.bmp", nbytes18, empty1, intList7, CurrentActions1);
      IList<Asset> objList17 = Decode.CompiledSprite("batch 2-4 - {0}.bmp", nbytes19, empty1, intList8, currentActions1);
      IList<Asset> objList18 = Decode.CompiledSprite("batch 2-5 - {0}.bmp", nbytes20, empty1, intList9, CurrentActions2);
      IList<Asset> objList19 = Decode.CompiledSprite("batch 2-6 - {0}.bmp", nbytes21, empty1, intList10, currentActions2);
      IList<Asset> objList20 = Decode.CompiledSprite("batch 3-1 - {0}.bmp", nbytes22, empty1, intList11, CurrentActions3);
      IList<Asset> objList21 = Decode.CompiledSprite("batch 3-2 - {0}.bmp", nbytes23, empty1, intList12, currentActions3);
      IList<Asset> objList22 = Decode.CompiledSprite("batch 3-3 - {0}.bmp", nbytes24, empty1, intList13, CurrentActions4);
      IList<Asset> objList23 = Decode.CompiledSprite("batch 3-4 - {0}.bmp", nbytes25, empty1, intList14, currentActions4);
      IList<Asset> objList24 = Decode.CompiledSprite("batch 3-5 - {0}.bmp", nbytes26, empty1, intList15, CurrentActions5);
      IList<Asset> objList25 = Decode.CompiledSprite("batch 3-6 - {0}.bmp", nbytes51, empty1, intList16, optionalActions1);
      IList<Asset> objList26 = Decode.CompiledSprite("batch 3-7 - {0}.bmp", nbytes52, empty1, intList17, currentActions5);
      IList<Asset> objList27 = Decode.CompiledSprite("batch 23-4 - {0}.bmp", nbytes54, empty2, intList18, CurrentActions6);
      Sprite sprite1 = Decode.CLUT(nbytes1, 320, 21, empty1[0]);
      Sprite sprite2 = Decode.CLUT(nbytes3, 10, 12, empty1[0]);
      Sprite sprite3 = Decode.CLUT(nbytes4, 10, 12, empty1[0]);
      Sprite sprite4 = Decode.CLUT(nbytes5, 10, 12, empty1[0]);
      Sprite sprite5 = Decode.CLUT(nbytes6, 10, 12, empty1[0]);
      Sprite sprite6 = Decode.CLUT(nbytes7, 10, 12, empty1[0]);
      Sprite sprite7 = Decode.CLUT(nbytes8, 10, 12, empty1[0]);
      Sprite sprite8 = Decode.CLUT(nbytes9, 10, 12, empty1[0]);
      Sprite sprite9 = Decode.CLUT(nbytes10, 10, 12, empty1[0]);
      Sprite sprite10 = Decode.CLUT(nbytes11, 10, 12, empty1[0]);
      Sprite sprite11 = Decode.CLUT(nbytes12, 10, 12, empty1[0]);
      Sprite sprite12 = Decode.CLUT(nbytes14, 10, 12, empty1[0], new ImgResize(0, -1, 0, 0));
      Sprite sprite13 = Decode.CLUT(nbytes15, 10, 12, empty1[0], new ImgResize(0, -1, 0, 0));
      Sprite sprite14 = Decode.CLUT(nbytes16, 10, 12, empty1[0], new ImgResize(0, -1, 0, 0));
      Sprite sprite15 = Decode.CLUT(nbytes17, 10, 12, empty1[0], new ImgResize(0, -1, 0, 0));
      Sprite sprite16 = Decode.CLUT(nbytes27, 80, 0, empty1[1]);
      Sprite sprite17 = Decode.CLUT(nbytes28, 80, 0, empty1[1]);
      Sprite sprite18 = Decode.CLUT(nbytes29, 80, 0, empty1[1]);
      Sprite sprite19 = Decode.CLUT(nbytes30, 80, 0, empty1[1]);
      Sprite sprite20 = Decode.CLUT(nbytes31, 80, 0, empty1[1]);
      Sprite sprite21 = Decode.CLUT(nbytes32, 80, 0, empty1[1]);
      Sprite sprite22 = Decode.CLUT(nbytes33, 80, 0, empty1[1]);
      Sprite sprite23 = Decode.CLUT(nbytes34, 80, 0, empty1[1]);
      Sprite sprite24 = Decode.CLUT(nbytes35, 80, 0, empty1[1]);
      Sprite sprite25 = Decode.CLUT(nbytes36, 80, 0, empty1[1]);
      Sprite sprite26 = Decode.CLUT(nbytes37, 80, 0, empty1[1]);
      Sprite sprite27 = Decode.CLUT(nbytes38, 80, 0, empty1[1]);
      Sprite sprite28 = Decode.CLUT(nbytes39, 80, 0, empty1[1]);
      Sprite sprite29 = Decode.CLUT(nbytes40, 80, 0, empty1[1]);
      Sprite sprite30 = Decode.CLUT(nbytes41, 80, 0, empty1[1]);
      Sprite sprite31 = Decode.CLUT(nbytes42, 80, 0, empty1[1]);
      Sprite sprite32 = Decode.CLUT(nbytes43, 20, 0, empty1[1]);
      Sprite sprite33 = Decode.CLUT(nbytes44, 20, 0, empty1[1]);
      Sprite sprite34 = Decode.CLUT(nbytes45, 20, 0, empty1[1]);
      Sprite sprite35 = Decode.CLUT(nbytes46, 20, 0, empty1[1]);
      Sprite sprite36 = Decode.CLUT(nbytes47, 20, 0, empty1[1]);
      Sprite sprite37 = Decode.CLUT(nbytes48, 20, 0, empty1[1]);
      Sprite sprite38 = Decode.CLUT(nbytes49, 20, 0, empty1[1]);
      Sprite sprite39 = Decode.CLUT(nbytes50, 20, 0, empty1[1]);
      Sprite sprite40 = Decode.CLUT(nbytes55, 20, 0, empty1[1]);
      IList<Asset> objList28 = Decode.CompressedSound(nbytes53, "sfx4 - {0}.wav");
      IList<Asset> objList29 = new List<Asset>();
      objList29.Add(new Asset("img1_1.bmp", sprite1));
      objList29.Add(new Asset("img2_1.bmp", sprite2));
      objList29.Add(new Asset("img2_2.bmp", sprite3));
      objList29.Add(new Asset("img2_3.bmp", sprite4));
      objList29.Add(new Asset("img2_4.bmp", sprite5));
      objList29.Add(new Asset("img2_5.bmp", sprite6));
      objList29.Add(new Asset("img2_6.bmp", sprite7));
      objList29.Add(new Asset("img2_7.bmp", sprite8));
      objList29.Add(new Asset("img2_8.bmp", sprite9));
      objList29.Add(new Asset("img2_9.bmp", sprite10));
      objList29.Add(new Asset("img2_10.bmp", sprite11));
      objList29.Add(new Asset("img2_14.bmp", sprite12));
      objList29.Add(new Asset("img2_15.bmp", sprite13));
      objList29.Add(new Asset("img2_16.bmp", sprite14));
      objList29.Add(new Asset("img2_17.bmp", sprite15));
      foreach (Asset asset in objList14)
        objList29.Add(asset);
      foreach (Asset asset in objList15)
        objList29.Add(asset);
      foreach (Asset asset in objList16)
        objList29.Add(asset);
      foreach (Asset asset in objList17)
        objList29.Add(asset);
      foreach (Asset asset in objList18)
        objList29.Add(asset);
      foreach (Asset asset in objList19)
        objList29.Add(asset);
      objList29.Add(new Asset("img3_1.bmp", sprite16));
      objList29.Add(new Asset("img3_2.bmp", sprite17));
      objList29.Add(new Asset("img3_3.bmp", sprite18));
      objList29.Add(new Asset("img3_4.bmp", sprite19));
      objList29.Add(new Asset("img3_5.bmp", sprite20));
      objList29.Add(new Asset("img3_6.bmp", sprite21));
      objList29.Add(new Asset("img3_7.bmp", sprite22));
      objList29.Add(new Asset("img3_8.bmp", sprite23));
      objList29.Add(new Asset("img3_9.bmp", sprite24));
      objList29.Add(new Asset("img3_10.bmp", sprite25));
      objList29.Add(new Asset("img3_11.bmp", sprite26));
      objList29.Add(new Asset("img3_12.bmp", sprite27));
      objList29.Add(new Asset("img3_13.bmp", sprite28));
      objList29.Add(new Asset("img3_14.bmp", sprite29));
      objList29.Add(new Asset("img3_15.bmp", sprite30));
      objList29.Add(new Asset("img3_16.bmp", sprite31));
      objList29.Add(new Asset("img3_17.bmp", sprite32));
      objList29.Add(new Asset("img3_18.bmp", sprite33));
      objList29.Add(new Asset("img3_19.bmp", sprite34));
      objList29.Add(new Asset("img3_20.bmp", sprite35));
      objList29.Add(new Asset("img3_21.bmp", sprite36));
      objList29.Add(new Asset("img3_22.bmp", sprite37));
      objList29.Add(new Asset("img3_23.bmp", sprite38));
      objList29.Add(new Asset("img3_24.bmp", sprite39));
      objList29.Add(new Asset("img3_25.bmp", sprite40));
      foreach (Asset asset in objList20)
        objList29.Add(asset);
      foreach (Asset asset in objList21)
        objList29.Add(asset);
      foreach (Asset asset in objList22)
        objList29.Add(asset);
      foreach (Asset asset in objList23)
        objList29.Add(asset);
      foreach (Asset asset in objList24)
        objList29.Add(asset);
      foreach (Asset asset in objList25)
        objList29.Add(asset);
      foreach (Asset asset in objList26)
        objList29.Add(asset);
      foreach (Asset asset in objList28)
        objList29.Add(asset);
      foreach (Asset asset in objList27)
        objList29.Add(asset);
      return objList29;
    }
  }
}
