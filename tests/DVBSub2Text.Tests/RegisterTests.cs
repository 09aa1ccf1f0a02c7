using DVBSub2Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RegisterTests
{
    [Fact]
    public void StartStopsAtTheLicenceCheck()
    {
        using (MainForm form = new MainForm())
        {
            form.Show();
            form.start.PerformClick();
            Assert.Equal("This copy is not registered.", form.status.Text);
        }
    }

    [Fact]
    public void RefusesWhatIsNotASignatureOfTheUserName()
    {
        Register register = new Register();
        Assert.False(register.isRegistered());
        Assert.False(register.isRegistered("user", "not base64!"));
        Assert.False(register.isRegistered("user", System.Convert.ToBase64String(new byte[64])));
    }
}
