/*
 * Keeps every diary entry in a single isolated-storage XML file, DiaryData.xml, under a
 * NewbieDiary root with one Diary element per entry. Reads load and parse the whole file on each
 * call. Every write first reads all entries through GetAllDiary, deletes the file and writes the
 * complete list back, so no call edits the file in place. Because GetAllDiary sorts newest first,
 * any rewrite also leaves the file in that order. Each Diary element must contain ID, City,
 * DateTime, Weather and Content children, because every reader calls Element(...).Value on them.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;


namespace myDiary
{
    /// <summary>
    /// 负责日记的存储
    /// </summary>
    public class myDiaryDataAccess
    {
        /// <summary>
        /// 返回日记列表，并按时间顺序排序
        /// </summary>
        /// <returns></returns>
        public List<Diary> GetAllDiary()
        {
            // Stays empty when the file does not exist, so callers get an empty list rather than
            // null.
            List<Diary> diarys = new List<Diary>();
            using (IsolatedStorageFile isolatedRootFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isolatedRootFile.FileExists("DiaryData.xml"))
                {
                    using (IsolatedStorageFileStream isoFileStream = isolatedRootFile.OpenFile("DiaryData.xml", System.IO.FileMode.Open, FileAccess.Read))
                    {
                        XElement diaryToolElement = XElement.Load(isoFileStream);
                        // Descendants finds Diary elements at any depth under the root. Sorting
                        // compares parsed DateTime values, not strings: entries dated the 3rd, 1st
                        // and 2nd of a month come back as 3rd, 2nd, 1st.
                        var diaryList = from diary in diaryToolElement.Descendants("Diary")
                                        orderby System.DateTime.Parse(diary.Element("DateTime").Value) descending
                                        select diary;
                        foreach (XElement diaryTemp in diaryList)
                        {
                            // ID must hold a Guid string and DateTime a parseable date, as written
                            // by the methods below, or Parse throws and no list is returned.
                            diarys.Add(new Diary()
                            {

                                ID = System.Guid.Parse(diaryTemp.Element("ID").Value),
                                City = diaryTemp.Element("City").Value,
                                Content = diaryTemp.Element("Content").Value,
                                DateTime = System.DateTime.Parse(diaryTemp.Element("DateTime").Value),
                                Weather = diaryTemp.Element("Weather").Value
                            });
                        }
                    }
                }
            }
            return diarys;
        }

        /// <summary>
        /// 根据日记的id号返回该日记
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public Diary GetByID(Guid guid)
        {
            // Returned unchanged when the file is missing or no element matches. The caller then
            // gets an empty Guid, null strings and DateTime.MinValue rather than null.
            Diary diary = new Diary();

            using (IsolatedStorageFile isolatedRootFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isolatedRootFile.FileExists("DiaryData.xml"))
                {
                    using (IsolatedStorageFileStream isoFileStream = isolatedRootFile.OpenFile("DiaryData.xml", System.IO.FileMode.Open, FileAccess.Read))
                    {
                        XElement diaryToolElement = XElement.Load(isoFileStream);
                        // Matches by comparing the stored text with guid.ToString(), the
                        // hyphenated lower-case form. A Guid written into an XElement takes that
                        // same form, so IDs saved by this class match. If several elements carry
                        // the same ID, the loop overwrites the fields each time and the last one
                        // wins.
                        var diaryList = from diaryTemp in diaryToolElement.Descendants("Diary")
                                        where diaryTemp.Element("ID").Value == guid.ToString()
                                        select diaryTemp;
                        foreach (XElement diaryTemp in diaryList)
                        {
                            diary.ID = guid;
                            diary.City = diaryTemp.Element("City").Value;
                            diary.DateTime = DateTime.Parse(diaryTemp.Element("DateTime").Value);
                            diary.Content = diaryTemp.Element("Content").Value;
                            diary.Weather = diaryTemp.Element("Weather").Value;
                        }
                    }
                }
            }
            return diary;
        }

        /// <summary>
        /// 添加一篇日记
        /// </summary>
        /// <param name="diary"></param>
        public void AddDiary(Diary diary)
        {
            using (IsolatedStorageFile isolatedRootFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isolatedRootFile.FileExists("DiaryData.xml"))
                {
                    // The new entry is appended after the sorted existing ones. Its position in
                    // the file does not matter, because GetAllDiary sorts on every read. Nothing
                    // checks for a duplicate ID.
                    List<Diary> diaryList = this.GetAllDiary();
                    diaryList.Add(diary);
                    // From here until Save completes, the old file no longer exists, so the list
                    // read above is the only copy of the entries.
                    isolatedRootFile.DeleteFile("DiaryData.xml");
                    using (IsolatedStorageFileStream isoFileStreams = isolatedRootFile.OpenFile("DiaryData.xml", System.IO.FileMode.Create, FileAccess.Write))
                    {
                        XDocument doc = new XDocument(
                       new XDeclaration("1.0", "utf-8", "yes"),
                       new XElement("NewbieDiary"));
                        foreach (Diary t in diaryList)
                        {
                            doc.Element("NewbieDiary").Add(
                                       new XElement("Diary",
                                           new XElement("ID", t.ID),
                                           new XElement("City", t.City),
                                           new XElement("DateTime", t.DateTime),
                                           new XElement("Weather", t.Weather),
                                           new XElement("Content", t.Content)));
                        }

                        doc.Save(isoFileStreams);
                    }
                }
                else
                {
                    // For the first entry, the file is created with a root holding just this one
                    // Diary element, in the same layout the other branch writes.
                    using (IsolatedStorageFileStream isoFileStream = isolatedRootFile.OpenFile("DiaryData.xml", System.IO.FileMode.Create, FileAccess.Write))
                    {
                        XElement nodeData = new XElement("NewbieDiary",
                            new XElement("Diary",
                                new XElement("ID", diary.ID),
                                new XElement("City", diary.City),
                                new XElement("DateTime", diary.DateTime),
                                new XElement("Weather", diary.Weather),
                                new XElement("Content", diary.Content)));
                        XDocument doc = new XDocument(
                            new XDeclaration("1.0", "utf-8", "yes"),
                            nodeData);
                        doc.Save(isoFileStream);
                    }
                }
            }

        }

        /// <summary>
        /// 根据日记的id号删除一篇日记
        /// </summary>
        /// <param name="guid"></param>
        public void DelDiary(Guid guid)
        {
            using (IsolatedStorageFile isolatedRootFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isolatedRootFile.FileExists("DiaryData.xml"))
                {
                    // Keeps every entry whose ID differs, so all entries with the given ID are
                    // dropped. An unknown ID rewrites the same entries in newest-first order. If
                    // the file is missing, nothing happens.
                    List<Diary> diaryList = this.GetAllDiary();
                    List<Diary> diaryDel = new List<Diary>();
                    for (int i = 0; i < diaryList.Count; i++)
                    {
                        if (diaryList[i].ID != guid)
                        {
                            diaryDel.Add(diaryList[i]);
                        }
                    }
                    isolatedRootFile.DeleteFile("DiaryData.xml");
                    using (IsolatedStorageFileStream isoFileStreams = isolatedRootFile.OpenFile("DiaryData.xml", System.IO.FileMode.Create, FileAccess.Write))
                    {
                        XDocument doc = new XDocument(
                       new XDeclaration("1.0", "utf-8", "yes"),
                       new XElement("NewbieDiary"));
                        foreach (Diary t in diaryDel)
                        {
                            doc.Element("NewbieDiary").Add(
                           new XElement("Diary",
                               new XElement("ID", t.ID),
                               new XElement("City", t.City),
                               new XElement("DateTime", t.DateTime),
                               new XElement("Weather", t.Weather),
                               new XElement("Content", t.Content)));
                        }
                        doc.Save(isoFileStreams);
                    }
                }
            }
        }

        /// <summary>
        /// 根据日记id修改日记
        /// </summary>
        /// <param name="diary"></param>
        public void UpdateDiary(Diary diary)
        {
            using (IsolatedStorageFile isolatedRootFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isolatedRootFile.FileExists("DiaryData.xml"))
                {
                    // Does nothing when the file is missing, so updating cannot create the first
                    // entry; that takes AddDiary.
                    List<Diary> diaryList = this.GetAllDiary();
                    isolatedRootFile.DeleteFile("DiaryData.xml");
                    using (IsolatedStorageFileStream isoFileStreams = isolatedRootFile.OpenFile("DiaryData.xml", System.IO.FileMode.Create, FileAccess.Write))
                    {
                        XDocument doc = new XDocument(
                       new XDeclaration("1.0", "utf-8", "yes"),
                       new XElement("NewbieDiary"));
                        foreach (Diary t in diaryList)
                        {
                            // Every entry whose ID matches is replaced by the passed diary's
                            // values. When none matches, the passed diary is not added, and the
                            // file is rewritten with the same entries.
                            if (t.ID == diary.ID)
                            {
                                doc.Element("NewbieDiary").Add(
                                       new XElement("Diary",
                                           new XElement("ID", diary.ID),
                                           new XElement("City", diary.City),
                                           new XElement("DateTime", diary.DateTime),
                                           new XElement("Weather", diary.Weather),
                                           new XElement("Content", diary.Content)));
                            }
                            else
                            {
                                doc.Element("NewbieDiary").Add(
                                      new XElement("Diary",
                                          new XElement("ID", t.ID),
                                          new XElement("City", t.City),
                                          new XElement("DateTime", t.DateTime),
                                          new XElement("Weather", t.Weather),
                                          new XElement("Content", t.Content)));
                            }
                        }

                        doc.Save(isoFileStreams);
                    }
                }
            }
        }
    }
}
