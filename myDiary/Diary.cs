/*
 * Plain data holder for one diary entry. myDiaryDataAccess writes each property as a same-named
 * child element of a Diary XML element.
 */
using System;
using System.IO.IsolatedStorage;


namespace myDiary
{
    /// <summary>
    /// 日记类，属性：ID、城市、日期、天气、内容
    /// </summary>
    public class Diary
    {
        public Guid ID { get; set; }

        public string City { get; set; }

        public DateTime DateTime { get; set; }

        public string Weather { get; set; }

        public string Content { get; set; }

    }
}
