/*
 * Exercises the licence screens against the shared test engine: the registration form's country
 * and city lists, validation on the trial form and on nested IDataErrorInfo children, and the
 * server's refusal of code, registration and trial requests. Socket tests subscribe before
 * sending, wait until every awaited reply is in, then close the connection.
 */
using System.Linq;
using DalveTro.Engine;
using DalveTro.Infrastructure;
using DalveTro.Models.SocketModels;
using DalveTro.Mvvm;
using Xunit;
using static DalveTro.Tests.Helpers;

namespace DalveTro.Tests
{
    /// <summary>
    /// Putting the class in the engine collection makes xUnit share one EngineFixture with the
    /// other engine tests and keeps them from running in parallel.
    /// </summary>
    [Collection("engine")]
    public class LicenseTests
    {
        public LicenseTests(EngineFixture fixture) { }

        [Fact]
        public void RegistrationFormListsCountriesFromDataJsonAndFillsCities()
        {
            var socket = Connect();
            var license = new LicenseViewModel(socket, null);

            Assert.Contains(license.Country, x => x.Name == "Germany");
            // Setting the country on ViewClass refills City, and an unknown country leaves it
            // empty.
            license.ViewClass.Country = "Germany";
            Assert.Equal(new[] { "Berlin", "Munich" }, license.City.Select(x => x.Name));
            license.ViewClass.Country = "Nowhere";
            Assert.Empty(license.City);
            socket.Close();
        }

        [Fact]
        public void OwnerFormReportsMalformedAndDifferingEmails()
        {
            var form = new DataLicenseTrial { Email = "sara@example.com", ConfirmEmail = "sara@example.com" };
            // The indexer returns an empty string for a valid field and "*" for an invalid one; a
            // mismatch is reported on ConfirmEmail, and Error becomes non-empty once a field
            // fails.
            Assert.Equal(string.Empty, form["Email"]);
            Assert.Equal(string.Empty, form["ConfirmEmail"]);

            form.ConfirmEmail = "other@example.com";
            Assert.Equal("*", form["ConfirmEmail"]);

            form.Email = "not an address";
            Assert.Equal("*", form["Email"]);
            Assert.NotEmpty(form.Error);
        }

        [Fact]
        public void ChildThatReportsItsOwnErrorMakesTheFormInvalid()
        {
            var form = new FormWithChild { Child = new ChildWithOwnError() };
            // The child's indexer reports no field errors, yet its Error text alone must come out
            // of GetErrors as exactly one error.
            Assert.Equal("child", Assert.Single(ValidationHelper.GetErrors(form)).ErrorMessage);
        }

        public class FormWithChild
        {
            public ChildWithOwnError Child { get; set; }
        }

        public class ChildWithOwnError : System.ComponentModel.IDataErrorInfo
        {
            public string Error => "child";
            public string this[string columnName] => string.Empty;
        }

        [Fact]
        public void LicenceServerRefusesCodeRegistrationAndTrial()
        {
            var socket = Connect();
            ResultLicenseStep1 step1 = null;
            ResultPacket step2 = null;
            ResultLicenseTrial trial = null;
            ResultLicense license = null;
            // Three replies use assignable callbacks and step 2 uses an event; all four are
            // recorded so one wait covers them in any arrival order.
            socket.OnResultLicenseStep1 = result => step1 = result;
            socket.OnLicenseStep2 += (sender, result) => step2 = result;
            socket.OnResultLicenseTrial = result => trial = result;
            socket.OnResultLicense = result => license = result;
            var form = new DataLicense { FirstName = "Sara", LastName = "Ahmadi", Email = "sara@example.com", License = "ABCDE-12345" };

            socket.LicenseStep1("ABCDE-12345");
            socket.LicenseStep2(new License { Data = form });
            socket.LicenseTrial(new LicenseTrial { Data = form });

            WaitFor(() => step1 != null && step2 != null && trial != null && license != null);
            Assert.Equal(EngineServer.LicenseStep1Refused, step1.Data.StatusCode);
            // The refusal code must not be any of these other status codes.
            Assert.DoesNotContain(step1.Data.StatusCode, new[] { 902, 903, 904, 905, 906, 907, 908, 910, 911 });
            Assert.Equal(EngineServer.LicenseRefused, step2.Result.Code);
            Assert.NotEmpty(step2.Result.Message);
            Assert.Equal(EngineServer.LicenseRefused, trial.Result.Code);
            Assert.Equal("Sara", trial.Data.FirstName);
            // The licence reply carries no licence key.
            Assert.True(string.IsNullOrEmpty(license.Data.License));

            socket.GetInitializeInformation();
            // After the refusals the engine still reports itself inactive.
            WaitFor(() => socket.InitializeInformationDetail != null);
            Assert.False(socket.InitializeInformationDetail.IsActive);
            socket.Close();
        }
    }
}
