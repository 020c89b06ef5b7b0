using Xunit;

// The game keeps static singletons, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void EncryptedStringsDecryptToTheSameText()
    {
        string text = "LocalData 12345 레벨 " + new string('x', 100);
        string secret = AESPlayerPrefs.EncryptString(text);

        Assert.NotEqual(text, secret);
        Assert.Equal(text, AESPlayerPrefs.DecryptString(secret));
    }
}
