/*
 * Groups lecture records that share a class code into one course entry per registration and
 * content code, and answers licensing questions about that group. CreateGroups is the entry point.
 * It walks a flat lecture list and keeps only lectures whose content code the API service's entry
 * table knows. It creates a group the first time each class code appears. The counting and listing
 * methods then check each lecture again through LectureRepository.IsLicenseValid, and ToMap and
 * ToSummary flatten a group into keyed dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Support;
using TestCentre;

namespace App.Services
{
    internal class CourseGroup
    {
        public String Regno { get { return mRegNo; } set { mRegNo = value; } }
        public String ContentCode { get { return mContentCode; } set { mContentCode = value; } }
        public String Name { get { return mClassName; } set { mClassName = value; } }
        public List<LectureTable> Lectures { get { return mLicenses; } set { mLicenses = value; } }
        public String Key { get { return mKey; } set { mKey = value; } }

        /// <summary>
        /// The only constructor overwrites these string defaults. The list starts empty and is
        /// filled by CreateGroups.
        /// </summary>
        private String mRegNo = StringTable.GetString11();
        private String mContentCode = StringTable.GetString11();
        private String mClassName = StringTable.GetString11();
        private List<LectureTable> mLicenses = new List<LectureTable>();
        private String mKey = StringTable.GetString11();

        public CourseGroup(String regno, String contentCode, String className)
        {
            Regno = regno;
            ContentCode = contentCode;
            Name = className;
            // Key joins both codes lowercased; for example, regno "AB12" and content code "Xy"
            // give "ab12xy". A null regno or content code throws at ToLower.
            Key = regno.ToLower() + contentCode.ToLower();
        }

        public int CountLicensedLectures()
        {
            int count = 0;
            foreach(LectureTable license in Lectures)
            {
                // A lecture counts only when both its own IsLicensed flag and the repository check
                // pass.
                if (license.IsLicensed()
                    && LectureRepository.IsLicenseValid(license))
                {
                    count++;
                }
            }
            return count;
        }
        public bool IsFullyLicensed()
        {
            // A group with no lectures counts as fully licensed, since 0 equals 0.
            return CountLicensedLectures() == Lectures.Count;
        }

        public List<String>GetSubjects()
        {
            List<String> subjects = new List<String>();
            foreach (LectureTable license in Lectures)
            {
                subjects.Add(license.Subject);
            }
            return subjects;
        }
        public List<String> GetUnlockedSubjects()
        {
            List<String> subjects = new List<String>();
            foreach (LectureTable license in Lectures)
            {
                // Unlike CountLicensedLectures, only the repository check applies here.
                // GetLockedLectures uses its negation, so the two methods split Lectures between
                // them.
                if (LectureRepository.IsLicenseValid(license))
                {
                    subjects.Add(license.Subject);
                }
            }
            return subjects;
        }
        public List<LectureTable> GetLockedLectures()
        {
            List<LectureTable> subjects = new List<LectureTable>();
            foreach (LectureTable license in Lectures)
            {
                if (!LectureRepository.IsLicenseValid(license))
                {
                    subjects.Add(license);
                }
            }
            return subjects;
        }
        /// <summary>
        /// Group the given lectures by class code, skipping content that is not known
        /// </summary>
        /// <param name="LicenseList"></param>
        /// <param name="filterLicenseOnly"></param>
        /// <returns></returns>
        public static List<CourseGroup> CreateGroups(List<LectureTable> LicenseList, Boolean filterLicenseOnly = false)
        {
            List<CourseGroup> licenseViews = new List<CourseGroup>();
            Dictionary<String, CourseGroup> inserted = new Dictionary<String, CourseGroup>();
            ContentStore handler = ServiceLocator.GetApiService();
            foreach (LectureTable license in LicenseList)
            {
                // With filterLicenseOnly set, lectures that fail the repository check are dropped
                // before grouping.
                if (filterLicenseOnly && !LectureRepository.IsLicenseValid(license)) { continue; }
                String classCode = license.GetClassCode();
                CourseGroup block = null;
                // A lecture whose content code is absent from the entry table is skipped and joins
                // no group.
                if (handler.Entries().ContainsKey(license.ContentCode))
                {
                    if (inserted.ContainsKey(classCode))
                    {
                        block = inserted[classCode];
                    }
                    else
                    {
                        // The first lecture seen for a class code sets the group's registration,
                        // content code and name. Later lectures with that class code are only
                        // appended, and the result keeps first-seen order.
                        String contentCode = license.ContentCode;
                        block = new CourseGroup(license.Regno, contentCode, handler.Entries()[contentCode].Name);
                        licenseViews.Add(block);
                    }
                    block.Lectures.Add(license);
                    inserted[classCode] = block;
                }
            }
            return licenseViews;
        }

        public LectureTable FindLecture(String ContentCode)
        {
            foreach(LectureTable license in Lectures)
            {
                // Compares against Subject with case-sensitive Equals and returns the first match,
                // or null when none matches.
                if (license.Subject.Equals(ContentCode))
                {
                    return license;
                }
            }
            return null;
        }

        public Dictionary<String, object> ToMap()
        {
            // The Lectures value is the group's own list, so changes made through the map affect
            // the group.
            return new Dictionary<String, object>()
            {
                [StringTable.RegnoKey()] = Regno,
                [StringTable.ContentCodeKey()] = ContentCode,
                [StringTable.ClassNameKey()] = Name,
                [StringTable.LecturesKey()] = Lectures,
                [StringTable.ClassCodeKey()] = Key
            };
        }
        public Dictionary<String, object> ToSummary()
        {
            // Subjects are joined in lecture order with the table's separator string.
            return new Dictionary<String, object>()
            {
                [StringTable.RegnoField()] = Regno,
                [StringTable.ContentCodeField()] = ContentCode,
                [StringTable.SubjectTitle()] = string.Join(StringTable.GetString272(), GetSubjects())
            };
        }
    }
}
