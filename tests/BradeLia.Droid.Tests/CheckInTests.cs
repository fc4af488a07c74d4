/*
 * Tests the registration form by driving it through the Phone helper's taps, typing, list picks
 * and focus moves, then checking field errors, whether Next is enabled, rendered text and the
 * screen reached. Each test first calls EmptyPhone and then Start with a fragment name and its
 * arguments, and it finds every view by its id string. The Collection attribute puts the class in
 * an xUnit collection named "phone", so its tests do not run in parallel with one another or with
 * other tests in that collection.
 */
using Android.Widget;
using Google.Android.Material.TextField;
using StandIn;
using Xunit;
using static BradeLia.Droid.Tests.Device;

namespace BradeLia.Droid.Tests
{
    [Collection("phone")]
    public class CheckInTests
    {
        /// <summary>
        /// Returns the Error text of the TextInputLayout with this id. A field that passes its rule
        /// leaves this null, as the second test checks once the corrected document has been typed.
        /// </summary>
        static string Error(string id) => Phone.Find<TextInputLayout>(id).Error;
        static bool NextEnabled => Phone.Find<Button>("btnCheckInNext").Enabled;
        /// <summary>
        /// Reads a password rule's tick from the text of Phone.Render. The rule counts as ticked
        /// when the id is followed by " ImageView" in that text.
        /// </summary>
        static bool Ticked(string id) => Phone.Render().Contains(id + " ImageView");

        /// <summary>
        /// Taps the box and then the answer button of the dialog it opens. The third test shows
        /// that only the agree button leaves the box checked.
        /// </summary>
        static void Consent(string box, string answer)
        {
            Phone.Tap(box);
            Phone.Tap(answer);
        }

        [Fact]
        public void ThePrefilledFormCreatesTheAccountAndSendsTheCode()
        {
            EmptyPhone();
            Start("SuppliesFragment", ("ORIGIN", "SEARCH_SUPPLY"), ("CLIENT_ID", "12345678909"));
            Phone.Pick("fsse_supply_recycler", 0);
            Assert.Equal(new[] { "Maria", "Silva", "123.456.789-09", "maria@example.com", "21", "987654321", "3001001" },
                new[] { "txtCheckInFirstName", "txtCheckInFirstSurname", "userIdentificationText", "txtCheckInEmail", "txtCheckInPhoneDDD", "txtCheckInPhone", "txtCheckInInstallationNumber" }.Select(Text));
            Assert.False(Phone.Find<EditText>("userIdentificationText").Enabled);

            Phone.Tap("termsAndConditionButton");
            Assert.Contains("Termos e Condições  Ao usar o aplicativo, você aceita as regras do serviço.", Phone.Render());
            Phone.Tap("btnConsentAgree");
            Consent("privacyCheck", "btnConsentAgree");
            Phone.Type("txtCheckInPassword", "Luz@2026x");
            Phone.Type("txtCheckInReenterPassword", "Luz@2026x");
            // The code must be exactly six digits, which matches the "D6" format that the
            // /otp/send handler uses.
            var code = CodeSentBy(() => Phone.Tap("btnCheckInNext"));

            Assert.Equal("Verification_step_Register_fragment", Phone.Screen);
            Assert.Matches("^[0-9]{6}$", code);
        }

        [Fact]
        public void EachFieldKeepsItsRuleBeforeNextIsEnabled()
        {
            EmptyPhone();
            Start("CheckInFragment", ("ORIGIN", "REGISTER"));
            Consent("termsAndConditionCheck", "btnConsentAgree");
            Consent("privacyCheck", "btnConsentAgree");
            Phone.Type("txtCheckInFirstName", "Ana");
            Phone.Type("txtCheckInFirstSurname", "Lima");
            Phone.Type("userIdentificationText", "111.444.777-36");
            Phone.Type("txtCheckInEmail", "ana@");
            Phone.Type("txtCheckInPhoneDDD", "21");
            Phone.Type("txtCheckInPhone", "912345678");
            Phone.Type("txtCheckInPassword", "abc");
            Phone.Type("txtCheckInReenterPassword", "abd");

            // Only the last digit separates the rejected 111.444.777-36 from the accepted -35. The
            // CPF check digits of 111444777 are 3 (from 162 mod 11 = 8, and 11 - 8 = 3) and then
            // 5.
            Assert.Equal("Documento inválido", Error("userIdentificationInput"));
            Assert.Equal("E-mail inválido", Error("tilCheckInEmail"));
            Assert.Equal("A senha não atende às regras", Error("tilCheckInPassword"));
            Assert.Equal("As senhas não coincidem", Error("tilCheckInReenterPassword"));
            Assert.Equal(new[] { false, false, true, false, false }, new[] { "imgCheckInPasswordCharacters", "imgCheckInPasswordCharacters2", "imgCheckInPasswordCharacters3", "imgCheckInPasswordCharacters4", "imgCheckInPasswordCharacters5" }.Select(Ticked));
            Assert.False(NextEnabled);

            Phone.Type("userIdentificationText", "111.444.777-35");
            Phone.Type("txtCheckInEmail", "teste@teste.com");
            // A well-formed address can still be refused, and it gets its own message rather than
            // "E-mail inválido".
            Assert.Equal("Este e-mail não pode ser usado. Informe outro endereço.", Error("tilCheckInEmail"));
            Phone.Type("txtCheckInEmail", "ana.lima@example.org");
            Phone.Type("txtCheckInPassword", "Luz@2026x");
            Phone.Type("txtCheckInReenterPassword", "Luz@2026x");
            Assert.Null(Error("userIdentificationInput"));
            Assert.True(NextEnabled);

            Phone.Pick("phoneidentificationspinner", 0);
            Phone.Focus("txtCheckInPhone");
            Phone.Focus("txtCheckInEmail");
            // After the pick at index 0, the nine-digit number typed earlier is reported only when
            // focus leaves the phone field. An eight-digit number then makes Next enabled again.
            Assert.Equal("Telefone inválido", Error("tilCheckInPhone"));
            Phone.Type("txtCheckInPhone", "23456789");
            Assert.True(NextEnabled);

            Phone.Pick("userIdentificationSpinner", 1);
            // Switching the document type makes the CPF already typed invalid. 11.222.333/0001-81
            // is then accepted, and its CNPJ check digits come to 8 and then 1.
            Assert.Equal("Documento inválido", Error("userIdentificationInput"));
            Phone.Type("userIdentificationText", "11.222.333/0001-81");
            Assert.True(NextEnabled);
        }

        [Fact]
        public void OnlyAgreeingTicksAConsentAndTheBackendsRefusalIsShown()
        {
            EmptyPhone();
            // The document arrives in the VALUE argument and is never typed, yet Next can still
            // become enabled.
            Start("CheckInFragment", ("ORIGIN", "REGISTER"), ("VALUE", "52998224725"));
            Phone.Type("txtCheckInFirstName", "Ana");
            Phone.Type("txtCheckInFirstSurname", "Costa");
            Phone.Type("txtCheckInEmail", "ana@example.com");
            Phone.Type("txtCheckInPhoneDDD", "21");
            Phone.Type("txtCheckInPhone", "998877665");
            Phone.Type("txtCheckInPassword", "Luz@2026x");
            Phone.Type("txtCheckInReenterPassword", "Luz@2026x");
            Consent("termsAndConditionCheck", "btnConsentAgree");
            Phone.Tap("privacyButton");
            Assert.Contains("Política de privacidade", Phone.Render());
            Phone.Tap("btnConsentDisagree");
            Assert.False(Phone.Find<CheckBox>("privacyCheck").Checked);
            Assert.False(NextEnabled);
            Consent("privacyCheck", "btnConsentAgree");
            Assert.True(NextEnabled);

            Phone.Tap("btnCheckInNext");

            // The expected title is the message of the Conflict that the /users handler returns
            // when the e-mail already belongs to an account.
            Assert.Equal("Já existe uma conta com este e-mail.", Text("tvMessageDialogTitle"));
        }
    }
}
