/*
 * Tests myDiaryDataAccess against its file in isolated storage: adding, reading by id, listing,
 * updating and deleting entries. xUnit makes a new instance for each test, and both the
 * constructor and Dispose delete the file, so no test sees another's entries.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using myDiary;
using Xunit;

namespace myDiary.Tests
{
	// Each test starts from an empty store: no DiaryData.xml in the application's isolated storage.
	public class DataAccessTests : IDisposable
	{
		myDiaryDataAccess store = new myDiaryDataAccess();

		public DataAccessTests()
		{
			Dispose();
		}

		public void Dispose()
		{
			using (IsolatedStorageFile root = IsolatedStorageFile.GetUserStoreForApplication())
			{
				if (root.FileExists("DiaryData.xml"))
					root.DeleteFile("DiaryData.xml");
			}
		}

		/// <summary>
		/// Builds an entry with a new id and a fixed city and weather, dated 08:30 on the given day
		/// of one fixed month, so the day alone sets the order.
		/// </summary>
		static Diary Entry(int day, string content)
		{
			return new Diary()
			{
				ID = Guid.NewGuid(),
				City = "合肥",
				Content = content,
				DateTime = new DateTime(2012, 5, day, 8, 30, 0),
				Weather = "晴"
			};
		}

		[Fact]
		public void TheFirstAndALaterEntryAreBothKept()
		{
			Assert.Empty(store.GetAllDiary());
			Diary first = Entry(1, "第一篇");
			store.AddDiary(first);
			store.AddDiary(Entry(2, "第二篇"));
			Diary found = store.GetByID(first.ID);
			Assert.Equal(2, store.GetAllDiary().Count);
			Assert.Equal("第一篇", found.Content);
			Assert.Equal("合肥", found.City);
			Assert.Equal("晴", found.Weather);
			Assert.Equal(first.DateTime, found.DateTime);
		}

		[Fact]
		public void EntriesComeBackNewestFirst()
		{
			store.AddDiary(Entry(2, "b"));
			store.AddDiary(Entry(9, "c"));
			store.AddDiary(Entry(1, "a"));
			// Entries added on days 2, 9 and 1 come back as days 9, 2, 1.
			Assert.Equal(new[] { "c", "b", "a" }, store.GetAllDiary().Select(d => d.Content));
		}

		[Fact]
		public void AnUnknownIdGivesAnEmptyDiary()
		{
			store.AddDiary(Entry(1, "a"));
			Diary none = store.GetByID(Guid.NewGuid());
			// An unknown id yields a Diary with default fields, not null.
			Assert.Equal(Guid.Empty, none.ID);
			Assert.Null(none.Content);
		}

		[Fact]
		public void UpdateChangesThatEntryOnly()
		{
			Diary a = Entry(1, "a");
			store.AddDiary(a);
			store.AddDiary(Entry(2, "b"));
			a.Content = "a, again";
			a.Weather = "雨";
			store.UpdateDiary(a);
			// Day 2's entry still comes first, so the update keeps a's date and its place in the
			// order.
			Assert.Equal(new[] { "b", "a, again" }, store.GetAllDiary().Select(d => d.Content));
			Assert.Equal("雨", store.GetByID(a.ID).Weather);
		}

		[Fact]
		public void DeleteRemovesThatEntryOnly()
		{
			Diary a = Entry(1, "a");
			store.AddDiary(a);
			store.AddDiary(Entry(2, "b"));
			store.DelDiary(a.ID);
			Assert.Equal(new[] { "b" }, store.GetAllDiary().Select(d => d.Content));
		}
	}
}
