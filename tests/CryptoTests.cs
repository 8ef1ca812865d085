/*
 * Checks that Crypto's token differs from the text and that a separate Crypto instance decrypts it
 * back unchanged.
 */
using Assets.Script.Domain;
using Xunit;

public class CryptoTests
{
    [Fact]
    public void DecryptUndoesEncrypt()
    {
        var text = "{  UserName: \"bob\", SecondsOnRide : \"125.25\" }";
        var token = new Crypto().Encrypt(text);
        Assert.NotEqual(text, token);
        Assert.Equal(text, new Crypto().Decrypt(token));
    }
}
