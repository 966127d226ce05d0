/*
 * Checks two TorneVik.Common rules: Cast on a failed Response keeps its Error and drops its data,
 * and purchase validation depends on the store.
 */
using System.Net;
using TorneVik.Common;
using Xunit;

namespace Dice.Tests
{
    public class CommonTests
    {
        [Fact]
        public void CastKeepsOnlySuccessOrTheError()
        {
            var error = new Error(7, "nope", HttpStatusCode.Conflict);
            Response<string> failed = Response.Failure(error, "partial").Cast<string>();
            Assert.False(failed.IsSuccess);
            Assert.Same(error, failed.Error);
            Assert.Null(failed.Data);
            Assert.True(Response.Success("data").Cast<string>().IsSuccess);
            Assert.False(((Response)error).IsSuccess);
        }

        [Fact]
        public void GoogleCheckoutPurchaseNeedsBothReceiptFields()
        {
            var request = new PurchaseRequest { Store = PlatformStore.GoogleCheckout, StoreReceiptData = "" };
            // GoogleCheckout reports two errors for this request, while AppleAppStore raises none
            // for the same empty receipt.
            Assert.Equal(2, request.IsValid().Errors.Count);
            request.Store = PlatformStore.AppleAppStore;
            Assert.True(request.IsValid().IsValid);
        }
    }
}
