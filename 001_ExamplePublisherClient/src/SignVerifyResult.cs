/*
 * Result of checking one XML signature: its Id attribute and whether it verified.
 */
namespace ExamplePublisherClient
{
    public class SignVerifyResult
    {
        public string Id
        {
            get;
            set;
        }

        public bool Verify
        {
            get;
            set;
        }
    }
}
