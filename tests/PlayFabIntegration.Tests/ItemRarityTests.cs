using PlayFabIntegration.API;
using PlayFabIntegration.DataModel;
using UnityEngine;
using Xunit;

namespace PlayFabIntegration.Tests
{
    public class ItemRarityTests
    {
        [Fact]
        public void TitleDataRoundTripKeepsRarity()
        {
            ItemRarityDBO rarity = new ItemRarityDBO("epic", "Epic", "Rare finds", new Color(0.6f, 0.2f, 1f, 0.75f));

            ItemRarityDBO read = PlayFabConverter.ToItemRarity(PlayFabConverter.ToPlayFabTitleData(rarity));

            Assert.Equal("epic", read.Key);
            Assert.Equal("Epic", read.Name);
            Assert.Equal("Rare finds", read.Description);
            Assert.Equal(new[] { 0.6f, 0.2f, 1f, 0.75f }, new[] { read.FontColor.r, read.FontColor.g, read.FontColor.b, read.FontColor.a });
        }
    }
}
