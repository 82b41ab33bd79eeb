using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Alerts;
using App.Services;
using NiceViews;
using Svg.Elements;
using Xunit;
using ControlFactory = Charting.ControlFactory;

namespace TestCentre.Tests
{
    public class CommonUiTests
    {
        static void Click(Control button)
        {
            typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void DialogWithTextAndPasswordRejectsEmptyRequiredFieldAndReturnsTypedValues()
        {
            var dialog = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            dialog.AnimateOnShow = false;
            var name = dialog.AddTextField("Name", 1f, "", true, "name",
                new FieldValidator("Name").AddRule(new LengthValidator(2, 45)).AddTransform(new UpperCaseTransform()));
            var password = dialog.AddCheckField("Password", 1f, "", true, "password",
                new FieldValidator("Password").AddRule(new LengthValidator(4, 20)));
            string typedName = null, typedPassword = null;
            // The OK handler as the program's dialogs write it (ServerSetup.ShowSettingsDialog).
            RoundButton ok = dialog.PrependButton("OK", null, (s, e) =>
            {
                if (!dialog.ValidateInputs()) return;
                typedName = ((TextInputPanel)dialog.GetControl("name")).Value();
                typedPassword = ((PasswordInputPanel)dialog.GetControl("password")).Value();
            });
            dialog.Show();
            try
            {
                Application.DoEvents();
                Assert.True(dialog.Visible);
                Assert.Same(dialog, name.FindForm());
                // The second row of fields lies inside the field panel, not cut off below it.
                Assert.True(password.Top > name.Bottom && password.Bottom <= password.Parent.ClientSize.Height);
                Assert.True(password.PasswordBox().UseSystemPasswordChar);

                password.PasswordBox().Text = "secret";
                Click(ok);
                Assert.Null(typedName);
                Assert.True(name.HasError());
                Assert.False(password.HasError());

                name.InnerTextBox().Text = " ada ";
                Click(ok);
                Assert.False(name.HasError());
                Assert.Equal("ADA", typedName);
                Assert.Equal("secret", typedPassword);
            }
            finally
            {
                dialog.Close();
            }
        }

        [Fact]
        public void TimestampsRoundTripAndDayBoundsEncloseTheDay()
        {
            var moment = new DateTime(2024, 3, 5, 14, 30, 15);
            long stamp = TimeConverter.CSharpToPhPTime(moment.ToFileTime());
            Assert.Equal(moment, TimeConverter.GetDateTime(stamp));
            Assert.Equal(new DateTime(2024, 3, 5), TimeConverter.GetDateTime(TimeConverter.ToPhpDateOnly(moment)));
            Assert.Equal(new DateTime(2024, 3, 5, 23, 59, 59), TimeConverter.GetDateTime(TimeConverter.ToPhpEndDateOnly(moment)));
            Assert.Equal("1h 1m 5s", TimeConverter.Tohms("3665"));
            Assert.Equal("01:01:05", TimeConverter.ToCountDownHMS(3665));
        }
    }
}
