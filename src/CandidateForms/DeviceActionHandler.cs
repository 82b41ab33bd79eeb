/*
 * Runs one device's side of a candidate's test, from fetching a paper through starting, saving,
 * handing in and releasing it, plus two correction queries. Dispatch matches the command name
 * without regard to case and hands the request dictionary to one handler. Most handlers load a
 * TestTable through TestRepository.ggu, change it together with the device record from fbh(), and
 * write both back. The test's LastDeviceCode ties a test to one device: StartTest and BeginExam
 * set it, while ReleaseTest and SubmitAnswers reset it to AppStrings.lmy(). Every reply carries a
 * success flag under AppStrings.ncj() and a message under AppStrings.lol(), with any payload under
 * AppStrings.mcs().
 */
using b;
using c;
using d;
using System;
using System.Collections.Generic;
using System.Drawing;
using TestCentre;
using a;

namespace CandidateForms
{
    /// <summary>
    /// Contains all device API.
    /// </summary>
    /// <remarks>
    /// This class represent a single client to test server.
    /// </remarks>
    internal class DeviceActionHandler: DeviceHandlerBase
    {
        /// <summary>
        /// All device state is reached through fbh() from the base class, so each handler acts for
        /// the device whose DeviceTable was passed in here.
        /// </summary>
        public DeviceActionHandler( DeviceTable dev) : base(dev) { }

        // Device API
        public override Dictionary<string, object> Dispatch(string cmd, Dictionary<string, object> para)
        {
            // Commands are compared with OrdinalIgnoreCase, so a name sent in any mix of upper and
            // lower case selects the same handler.
            if (cmd.Equals(AppStrings.ocm(), StringComparison.OrdinalIgnoreCase))
            {
                return StartTest(para);
            }
            else if (cmd.Equals(AppStrings.obi(), StringComparison.OrdinalIgnoreCase))
            {
                return BeginExam(para);
            }
            else if (cmd.Equals(AppStrings.ocn(), StringComparison.OrdinalIgnoreCase))
            {
                return ReleaseTest(para);
            }
            else if (cmd.Equals(AppStrings.oco(), StringComparison.OrdinalIgnoreCase))
            {
                return SubmitAnswers(para);
            }
            else if (cmd.Equals(AppStrings.ocp(), StringComparison.OrdinalIgnoreCase))
            {
                return CompleteExam(para);
            }
            else if (cmd.Equals(AppStrings.ocq(), StringComparison.OrdinalIgnoreCase))
            {
                return GetCorrectionTests(para);
            }
            else if (cmd.Equals(AppStrings.ocr(), StringComparison.OrdinalIgnoreCase))
            {
                return GetCorrectionResult(para);
            }
            else
            {
                // An unknown command does not throw; it gets a failure reply with a fixed message.
                return new Dictionary<string, object>()
                {
                    { AppStrings.ncj(), false },
                    { AppStrings.lol(), AppStrings.nsq() },
                };
            }
        }


        /// <summary>
        /// Picks the candidate's next test and returns its paper, together with the test details
        /// and security values, so the device can download it.
        /// </summary>
        public Dictionary<string, object> StartTest(Dictionary<string, object> para)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();

            // Without the exam code key the request fails at once, before any cache or repository
            // lookup.
            if (!para.ContainsKey(AppStrings.mil()))
            {
                data[AppStrings.ncj()] = false;
                data[AppStrings.lol()] = AppStrings.ocs();
                return data;
            }

            // The code is upper-cased before lookup, so a lower-case code from the device finds
            // the same entry.
            string examCode = para[AppStrings.mil()].ToString().ToUpper();
            var exam = CandidateCache.fqo(examCode);
            // When the cache lookup fails, its own message from ftf() is passed back to the
            // device.
            if (!exam.fte())
            {
                data[AppStrings.ncj()] = false;
                data[AppStrings.lol()] = exam.ftf();
                return data;
            }

            CandidateTable candidate = exam.ftg() as CandidateTable;

            ExamSession testBean = new ExamSession();
            var tables = testBean.hmm(examCode, true);
            if (tables.Count == 0)
            {
                data[AppStrings.ncj()] = false;
                data[AppStrings.lol()] = AppStrings.mxo();
                return data;
            }

            // 第一张非已交卷的考试, 若当前设备对此考试尚未下载, 则可下载包.
            TestTable target = null;
            AnswerSheet pkg = null;
            // Example: for tables [t1, t2], if t1 is not pending and hmo(t1.Code) returns a sheet
            // whose djj() is true, t1 is passed to hmm with oct() and the loop moves on. If t2 is
            // pending, it becomes the target with pkg null, and a new paper is generated. If t2 is
            // not pending, hmo decides: a sheet whose djj() is false is kept and reused, while
            // null leads to generation.
            foreach (var t in tables)
            {
                // pkg is reset here so that a sheet read for an earlier table is not mistaken for
                // this test's paper.
                if (t.IsPending())
                {
                    pkg = null;
                    target = t;
                    break;
                }

                pkg = testBean.hmo(t.Code);
                if (pkg != null && pkg.djj())
                {
                    testBean.hmm(t, AppStrings.oct());
                }
                else
                {
                    target = t;
                    break;
                }
            }

            
            // target stays null only when every table had a sheet whose djj() was true, which is
            // reported like an empty list.
            if(target == null)
            {
                data[AppStrings.ncj()] = false;
                data[AppStrings.lol()] = AppStrings.mxo();
                return data;
            }
            else if (target.IsPostedOnline())
            {
                data[AppStrings.ncj()] = false;
                data[AppStrings.lol()] = AppStrings.ocu();
                return data;
            }

            #region Check exam taken device
            // 检查丢失考卷, 他将对等会做出影响
            ExamLogRepository.fub(target, fbh());


            // An empty LastDeviceCode lets any device take the test. A different code means
            // another device holds it, so the request is refused and a notice is sent. That notice
            // is built from the exam code and this device's Name, SeatNumber and Ip.
            if (!String.IsNullOrEmpty(target.LastDeviceCode) && !target.LastDeviceCode.Equals(fbh().Code))
            {
                data[AppStrings.ncj()] = false;
                data[AppStrings.lol()] = AppStrings.ocv();

                Dictionary<string, string> extra = new Dictionary<string, string>();
                extra[AppStrings.ney()] = AppStrings.ocw();
                // 请使用设备【xxx, xxx】下载试题.
                string msg = $"{AppStrings.ocx()}{examCode}{AppStrings.ocy()}{fbh().Name}{AppStrings.ocz()}{fbh().SeatNumber}{AppStrings.oda()}{fbh().Ip}{AppStrings.odb()}";

                Notifier.eqj(AppStrings.odc(), msg, extra, false);
                return data;
            }
            #endregion

            #region Exam model existed

            // The paper content is fetched by the test's ContentCode; when it is missing, the
            // device is refused and a notice with that code is sent.
            ContentItem paper = ServiceLocator.hgh().fkr(target.ContentCode);
            if (paper == null)
            {
                data[AppStrings.ncj()] = false;
                data[AppStrings.lol()] = AppStrings.odd();

                Dictionary<string, string> extra = new Dictionary<string, string>();
                extra[AppStrings.ode()] = AppStrings.odf();
                // 考生【xxx】在设备【xxx, xxx】下载的考卷【xxx】不存在, 可能已删除.
                string msg = $"{AppStrings.ocx()}{examCode}{AppStrings.odg()}{target.ContentCode}{AppStrings.odh()}{fbh().Name}{AppStrings.ocz()}{fbh().SeatNumber}{AppStrings.oda()}{fbh().Ip}{AppStrings.odi()}{target.ContentCode}{AppStrings.odj()}";

                Notifier.eqj(AppStrings.odk(), msg, extra, false);
                return data;
            }
            #endregion

            #region Download information
            DataService dbBean = ServiceLocator.hgi();

            TestInfo info = new TestInfo();
            info.Code = target.Code;
            info.CandidateName = candidate.Name;
            info.Duration = target.Duration;
            // The title is paper.dui.ddd followed by ngv() when paper.dum() is true, otherwise by
            // lmy().
            info.ExamTitle = $"{paper.dui.ddd}{(paper.dum() ? AppStrings.ngv() : AppStrings.lmy())}";
            info.Regno = target.Regno;
            info.ShuffleQuestion = target.IsShuffleQuestion();
            info.ShuffleOption = target.IsShuffleOption();
            info.Photo = dbBean.exu(candidate, false, false);
#endregion

            // A single ExamSecurity instance supplies esl() for paper generation and esv() for the
            // reply, so both branches hand the device values from the same instance.
            ServerSettings setting = new ServerSettings(true);
            ExamSecurity idGenerator = new ExamSecurity(setting.ToArray());

            Dictionary<string, object> orgData = new Dictionary<string, object>();
            Dictionary<string, int> map = new Dictionary<string, int>();
            // pkg is null when the chosen test was pending or hmo found no sheet. Only then is a
            // paper generated and saved; otherwise the existing sheet is returned as it is.
            if (pkg == null)
            {
                #region Generate an exam paper
                // A null result from generation uses the same failure message as a missing paper.
                pkg = testBean.hmn(target,idGenerator.esl());
                if (pkg == null)
                {
                    data[AppStrings.ncj()] = false;
                    data[AppStrings.lol()] = AppStrings.odd();
                    return data;
                }
                

                // The map is keyed by question.dvh; if two questions share a key, the later one
                // overwrites the earlier one.
                foreach (SubjectQuestion question in pkg.djc().Values)
                {
                    map[question.dvh] = question.dwb();
                }

                // The new sheet is stored under the test code before the reply is built, so a
                // later StartTest for this test finds it through hmo.
                testBean.hmm(target.Code, pkg, true);
                info.SubjectQuestionMap = map;
                // Binding the test to this device is what makes the check above refuse other
                // devices from now on.
                target.LastDeviceCode = fbh().Code;

                TestRepository.ggu(target);
                orgData[AppStrings.mpi()] = info;
                // The reply sends the sheet from div(true), the security value and a fresh copy of
                // the server settings. The branch for an existing paper below sends the same set.
                orgData[AppStrings.odl()] = pkg.div(true);
                orgData[AppStrings.odm()] = idGenerator.esv();
                orgData[AppStrings.nsr()] = ServerSettings.GetInstance().ToArray();

                data[AppStrings.ncj()] = true;
                data[AppStrings.lol()] = AppStrings.loo();
                data[AppStrings.mcs()] = orgData;
                #endregion

                return data;
            }

            // 已有考卷
            foreach (SubjectQuestion question in pkg.djc().Values)
            {
                // Rebuilt from the existing sheet, so a device that downloads again gets the same
                // question map it had before.
                map[question.dvh] = question.dwb();
            }
            info.SubjectQuestionMap = map;
            target.LastDeviceCode = fbh().Code;

            TestRepository.ggu(target);
            orgData[AppStrings.mpi()] = info;
            orgData[AppStrings.odl()] = pkg.div(true);
            orgData[AppStrings.odm()] = idGenerator.esv();
            orgData[AppStrings.nsr()] = ServerSettings.GetInstance().ToArray();

            data[AppStrings.ncj()] = true;
            data[AppStrings.lol()] = AppStrings.loo();
            data[AppStrings.mcs()] = orgData;

            return data;
        }


        /// <summary>
        /// 设备端释放考试. (按照考试号)
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public Dictionary<string, object> ReleaseTest(Dictionary<string, object> para)
        {
            // Each reply from here on starts with the current server settings in its payload,
            // whatever the outcome.
            Dictionary<string, object> data = new Dictionary<string, object>();
            Dictionary<string, object> orgData = new Dictionary<string, object>();
            data[AppStrings.mcs()] = orgData;
            orgData[AppStrings.nsr()] = ServerSettings.GetInstance().ToArray();

            // The key is read without a ContainsKey check, so a request without it throws
            // KeyNotFoundException.
            string testCode = para[AppStrings.oci()].ToString();

            TestTable test = TestRepository.ggu(testCode);
            // hmr runs only for a pending test; the device and test fields below are reset in
            // every case.
            if (test.IsPending())
            {
                ExamSession testBean = new ExamSession();
                testBean.hmr(testCode);
            }

            // Both the device's last test and the test's last device are set to lmy(), the value
            // SubmitAnswers also writes.
            fbh().LastTestCode = AppStrings.lmy();
            test.LastDeviceCode = AppStrings.lmy();
            TestRepository.ggu(test);
            DeviceRepository.ftk(fbh());


            data[AppStrings.ncj()] = true;
            data[AppStrings.lol()] = AppStrings.loo();

            return data;
        }

        /// <summary>
        /// 设备端开始考试. (按照考试号)
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public Dictionary<string, object> BeginExam(Dictionary<string, object> para)
        {
            // Marks the test as under way on this device and stores an optional photo.
            Dictionary<string, object> data = new Dictionary<string, object>();
            Dictionary<string, object> orgData = new Dictionary<string, object>();
            data[AppStrings.mcs()] = orgData;
            orgData[AppStrings.nsr()] = ServerSettings.GetInstance().ToArray();

            string testCode = para[AppStrings.oci()].ToString();

            TestTable test = TestRepository.ggu(testCode);
            // Setting LastDeviceCode again here keeps the test bound to the device that begins it,
            // not only to the one that downloaded it.
            test.LastDeviceCode = this.fbh().Code;

            // 当前的考试结束后, 那此时考生进来需要记录修改考试编号
            fbh().LastTestCode = testCode;
            fbh().LastRegno = test.Regno;
            fbh().OngoingExam = 1;

            // The status and device fields are set before the photo attempt, so they are saved
            // even when the photo fails.
            test.Status = TestTable.ONGOING_STATUS;

            // 添加答题照片
            try
            {
                if (para.ContainsKey(AppStrings.ocj()))
                {
                    string regno = test.Regno;
                    // Decoding or archiving errors are swallowed by the empty catch, so a bad
                    // photo never stops the exam from beginning.
                    Image img = GraphicsHelper.amc(para[AppStrings.ocj()].ToString());
                    
                    // 上传检测照片数据库
                    ImageArchive.knd(regno, testCode, DateTime.Now, img);
                }
            }
            catch (Exception) { }
            // Test, then device, then the log entry from fuc are written in that order after every
            // change is in place.
            TestRepository.ggu(test);
            DeviceRepository.ftk(fbh());
            ExamLogRepository.fuc(test, fbh());

            data[AppStrings.ncj()] = true;
            data[AppStrings.lol()] = AppStrings.loo();

            return data;
        }


        /// <summary>
        /// 设备端保存一次答案。(仅上传答案)
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public Dictionary<string, object> SubmitAnswers(Dictionary<string, object> para)
        {
            // Saves the current answers without ending the test.
            Dictionary<string, object> data = new Dictionary<string, object>();
            Dictionary<string, object> orgData = new Dictionary<string, object>();
            data[AppStrings.mcs()] = orgData;
            orgData[AppStrings.nsr()] = ServerSettings.GetInstance().ToArray();

            string code = para[AppStrings.oci()].ToString();
            TestTable test = TestRepository.ggu(code);

            // The device record is updated and logged before the submitted check, so a repeat call
            // still clears the device's ongoing flag.
            fbh().LastRegno = test.Regno;
            fbh().LastTestCode = AppStrings.lmy();
            fbh().OngoingExam = 0;
            DeviceRepository.ftk(fbh());
            ExamLogRepository.fud(test, fbh());

            // 已经提交的考试不允许再次提交
            if (test.HasSubmitted())
            {
                // A test already handed in is left untouched and still reported as a success, so a
                // retry gets the same answer.
                data[AppStrings.ncj()] = true;
                data[AppStrings.lol()] = AppStrings.loo();

                return data;
            }


            ExamSession testBean = new ExamSession();
            // The answers are read from the request under the key och() as a dictionary.
            Dictionary<string, object> answerSubject = JsonHelper.czr<Dictionary<string, object>>(para, AppStrings.och());
            try
            {
                // 修改试卷的答案
                if (!testBean.hmm(test.Code,answerSubject))
                {
                    // A false result from hmm returns failure and keeps the test's LastDeviceCode,
                    // so the device binding is kept.
                    data[AppStrings.ncj()] = false;
                    data[AppStrings.lol()] = AppStrings.odn();
                    return data;
                }

                // Only after the answers are stored is the device binding reset and the test
                // written back.
                test.LastDeviceCode = AppStrings.lmy();
                TestRepository.ggu(test);

                data[AppStrings.ncj()] = true;
                data[AppStrings.lol()] = AppStrings.loo();
            }
            catch
            {
                // Any exception gives a failure with its own message, separate from the one for a
                // false result.
                data[AppStrings.ncj()] = false;
                data[AppStrings.lol()] = AppStrings.odo();
            }

            return data;
        }


        /// <summary>
        /// 设备端交卷。(上传答案并结束考试)
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public Dictionary<string, object> CompleteExam(Dictionary<string, object> para)
        {
            // Hands in the test: stores the final answers, changes the test status and updates the
            // device.
            Dictionary<string, object> data = new Dictionary<string, object>();
            Dictionary<string, object> orgData = new Dictionary<string, object>();
            data[AppStrings.mcs()] = orgData;
            orgData[AppStrings.nsr()] = ServerSettings.GetInstance().ToArray();

            string testCode = para[AppStrings.oci()].ToString();

            TestTable test = TestRepository.ggu(testCode);
            // A test already handed in returns success with message odp(), so a resend after a
            // lost reply is harmless.
            if (test.HasSubmitted())
            {
                data[AppStrings.ncj()] = true;
                data[AppStrings.lol()] = AppStrings.odp();

                return data;
            }
            else if (test.IsPending())
            {
                // A test for which IsPending() is true cannot be handed in and is rejected before
                // any answers are read.
                data[AppStrings.ncj()] = false;
                data[AppStrings.lol()] = AppStrings.odq();

                return data;
            }


            ExamSession testBean = new ExamSession();
            Dictionary<string, object> answerSubject = JsonHelper.czr<Dictionary<string, object>>(para, AppStrings.och());

            // 添加答题照片
            try
            {
                if (para.ContainsKey(AppStrings.ocj()))
                {
                    string regno = test.Regno;
                    Image img = GraphicsHelper.amc(para[AppStrings.ocj()].ToString());
                    
                    // 上传检测照片数据库
                    ImageArchive.knd(regno, testCode, DateTime.Now, img);
                }
            }
            catch (Exception)
            { }

            try
            {
                // djb() checks the sheet built from the request; when it is false the device gets
                // odr() and nothing is stored.
                AnswerSheet subjects = new AnswerSheet(answerSubject);
                // 传过来的Dictionary<string, object> answerSubject 数据格式不规范时，可以跳转到答题卡主页面
                if (!subjects.djb())
                {
                    data[AppStrings.ncj()] = false;
                    data[AppStrings.lol()] = AppStrings.odr();
                    return data;
                }

                // 修改试卷的答案
                if (!testBean.hmm(test.Code, subjects, true))
                {
                    data[AppStrings.ncj()] = false;
                    data[AppStrings.lol()] = AppStrings.ods();
                    return data;
                }

                // 修改考试的状态.
                if (!testBean.hmm(test, subjects, AppStrings.oct(), null))
                {
                    // The answers are stored first, then the status change with oct() runs. If the
                    // second call fails, the stored answers remain and the device record is not
                    // touched.
                    data[AppStrings.ncj()] = false;
                    data[AppStrings.lol()] = AppStrings.ods();
                    return data;
                }

                // TestCount grows only on this success path, after both calls have succeeded.
                fbh().TestCount++;
                fbh().LastRegno = test.Regno;
                fbh().LastTestCode = AppStrings.lmy();
                fbh().OngoingExam = 0;
                DeviceRepository.ftk(fbh());
                ExamLogRepository.fue(test, fbh());

                data[AppStrings.ncj()] = true;
                data[AppStrings.lol()] = AppStrings.odt();
            }
            catch (Exception ex)
            {
                data[AppStrings.ncj()] = false;
                // The failure message is odu() followed by the exception's stack trace.
                data[AppStrings.lol()] = $"{AppStrings.odu()}{ex.StackTrace}";
            }
            return data;
        }


        /// <summary>
        /// 下载试题前下载联考答案
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public Dictionary<string, object> GetCorrectionTests(Dictionary<string, object> para)
        {
            // Lists the candidate's tests so the device can ask for correction data; this reply is
            // flat, with no server settings in it.
            Dictionary<string, object> orgData = new Dictionary<string, object>();

            // The whole request is refused while TestEnableCorrectionDownload is off.
            if (!ServerSettings.GetInstance().TestEnableCorrectionDownload)
            {
                orgData[AppStrings.ncj()] = false;
                orgData[AppStrings.lol()] = AppStrings.odv();
                return orgData;
            }

            
            // Unlike StartTest, the code is not upper-cased here, so it must match a key of
            // CandidateCache.fql exactly.
            string examCode = para[AppStrings.mil()].ToString();
            if (!CandidateCache.fql.ContainsKey(examCode))
            {
                orgData[AppStrings.ncj()] = false;
                orgData[AppStrings.lol()] = AppStrings.muy();
                return orgData;
            }


            // At most the count given as 100 is requested; an empty result is a failure.
            var tables = TestRepository.ggt(examCode,100);
            if(tables.Count == 0)
            {
                orgData[AppStrings.ncj()] = false;
                orgData[AppStrings.lol()] = AppStrings.odw();
                return orgData;
            }


            var list = new List<Dictionary<string, string>>();

            // Each entry maps meb() to the test code and mij() to its Subjects string.
            foreach (TestTable item in tables)
            {
                Dictionary<string, string> d = new Dictionary<string, string>();
                d[AppStrings.meb()] = item.Code;
                d[AppStrings.mij()] = item.Subjects;

                list.Add(d);
            }
            

            orgData[AppStrings.ncj()] = true;
            orgData[AppStrings.lol()] = AppStrings.loo();
            orgData[AppStrings.mcs()] = list;

            return orgData;
        }

        /// <summary>
        /// Returns, for one result, a correction value for each subject code on the stored answer
        /// sheet.
        /// </summary>
        public Dictionary<string, object> GetCorrectionResult(Dictionary<string, object> para)
        {
            Dictionary<string, object> orgData = new Dictionary<string, object>();

            if (!ServerSettings.GetInstance().TestEnableCorrectionDownload)
            {
                orgData[AppStrings.ncj()] = false;
                orgData[AppStrings.lol()] = AppStrings.muy();
                return orgData;
            }

            // Gated like GetCorrectionTests: the setting must be on and the raw exam code must be
            // a key in CandidateCache.fql.
            string examCode = para[AppStrings.mil()].ToString();
            if (!CandidateCache.fql.ContainsKey(examCode))
            {
                orgData[AppStrings.ncj()] = false;
                orgData[AppStrings.lol()] = AppStrings.odv();
                return orgData;
            }

            // The result is found by the value under meb(), the same key under which
            // GetCorrectionTests returns test codes.
            ResultTable result = ResultStore.gbk(para[AppStrings.meb()].ToString());
            if (result == null)
            {
                orgData[AppStrings.ncj()] = false;
                orgData[AppStrings.lol()] = AppStrings.odx();
                return orgData;
            }

            ExamSession bean = new ExamSession();
            // The answer sheet is looked up by the result's TestCode; a missing sheet gives the
            // same message as a missing result.
            AnswerSheet answer = bean.hmo(result.TestCode);
            if (answer == null)
            {
                orgData[AppStrings.ncj()] = false;
                orgData[AppStrings.lol()] = AppStrings.odx();
                return orgData;
            }

            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string subjectCode in answer.djd())
            {
                // gjh is called once per code from djd(), passing the sheet, the subject code, the
                // result's Regno and true; its string becomes that subject's entry.
                string correctionid = AnswerTextResolver.gjh(answer, subjectCode, result.Regno, true);
                d[subjectCode] = correctionid;
            }

            orgData[AppStrings.ncj()] = true;
            orgData[AppStrings.lol()] = AppStrings.loo();
            orgData[AppStrings.mcs()] = d;

            return orgData;
        }


    }
}
