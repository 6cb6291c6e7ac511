/*
 * Checks that the singleton's encode and decode undo each other both ways and that encoding
 * changes plain text; the assembly attribute runs tests one at a time.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EncryptManagerTests
{
	[Fact]
	public void EncodeAndDecodeAreEachOthersInverse()
	{
		EncryptManager manager = EncryptManager.getInstance();
		string hidden = "ESYZPBc=";
		Assert.Equal(hidden, manager.encode(manager.decode(hidden)));
		string text = "any text, longer than the key";
		Assert.Equal(text, manager.decode(manager.encode(text)));
		Assert.NotEqual(text, manager.encode(text));
	}
}
