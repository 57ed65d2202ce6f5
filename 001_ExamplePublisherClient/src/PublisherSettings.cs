/*
 * Plain holder for a publisher type, a secondary certificate key and a sign mode.
 */
using System;

namespace ExamplePublisherClient
{
    public class PublisherSettings
    {
        public PublisherModel.TypePublisher Type { get; set; }

        public string SecondaryCertKey { get; set; }

        public PublisherModel.TypeSingMode SignMode { get; set; }
    }
}
