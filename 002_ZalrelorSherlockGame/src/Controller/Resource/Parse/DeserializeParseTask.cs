/*
 * Parse task that turns a byte array into TOutput through an injected deserializer. The base
 * ParseTask calls Parse with the bytes given at construction. The deserialized object is cast to
 * TOutput and passed to Succeed. Any exception from deserialization or from the cast fails the
 * task with the resource PARSE_FAILED code, the exception text and a localized message.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.UnityCoreLib.Core.Error;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource.Parse
{
    public class DeserializeParseTask<TOutput> : ParseTask<byte[], TOutput> where TOutput : class
    {
        private IDeserializator _deserializator;

        public DeserializeParseTask([NotNull] IDeserializator deserializator, [NotNull] byte[] inputData)
            : base (inputData)
        {
            if (deserializator == null) throw new ArgumentNullException("deserializator");

            this._deserializator = deserializator;
        }

        /// <see cref="ParseTask{TInput,TOutput}.Parse(TInput)"/>
        protected override void Parse(byte[] inputData)
        {
            TOutput resultData;
            try
            {
                resultData = (TOutput)this._deserializator.Deserialize(inputData);
            }
            catch (Exception e)
            {
                this.FailWith(ResourceErrorCode.PARSE_FAILED, 
					"Deserialization failed: " + e, Lang.resourceErrorParseFailedFailedMsg);
                return;
            }

            // Succeed sits outside the try, so an exception it throws is not reported as a parse
            // failure.
            this.Succeed(resultData);
        }

        protected override void DoManagedDispose()
        {
            this._deserializator = null;
        }
    }
}
