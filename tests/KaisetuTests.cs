/*
 * Opens kaisetu with a code and reads back the answer and explanation it shows, checking a known
 * code, a code that is a prefix of another, and an unknown code.
 */
using Xunit;
using 問題回答画面;

public class KaisetuTests
{
    // ホストと同じように開き、正答と解説の欄を名前で読む.
    static string[] Open(string code)
    {
        using (var dialog = new kaisetu(code))
        {
            dialog.Show();
            // Controls are looked up by name, so renaming comboBox1 or textBox1 makes these tests
            // fail with a null reference.
            return new[] { dialog.Controls["comboBox1"].Text, dialog.Controls["textBox1"].Text };
        }
    }

    [Fact]
    public void ShowsAnswerAndExplanationOfKnownCode()
    {
        Assert.Equal(new[] { "ウ", "TCP/IPでWebページの転送に使うプロトコルはHTTPである。" }, Open("Q10"));
    }

    [Fact]
    public void CodeIsMatchedToTheEndOfItsField()
    {
        // kaisetu.txt では Q10 が Q1 より前にある.
        Assert.Equal("ア", Open("Q1")[0]);
    }

    [Fact]
    public void UnknownCodeLeavesAnswerEmptyAndSaysSo()
    {
        string[] shown = Open("X9");
        Assert.Equal("", shown[0]);
        Assert.Contains("X9", shown[1]);
    }
}
