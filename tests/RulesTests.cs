using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The rules the games rest on: the hand's suit counts and order, and the computer seats' choice of card.
    public class RulesTests
    {
        static Player Hand(params int[] deckIndexes)
        {
            var p = new Player("Test", 2, 4);
            foreach (int i in deckIndexes) p.cards.Add(new Card(i / 13 + 1, i % 13 + 1, false, i));
            return p;
        }

        [Fact]
        public void HandIsCountedBySuitAndSortedByDeckOrder()
        {
            Player p = Hand(40, 3, 27, 14, 0, 51, 26);
            p.suitCardCalculator();
            Assert.Equal(new[] { 2, 1, 2, 2 }, new[] { p.ClubCount, p.DiamondCount, p.HeartCount, p.SpadesCount });
            p.cards = p.InsertionSorting(p.cards, 7);
            Assert.Equal(new[] { 0, 3, 14, 26, 27, 40, 51 }, p.cards.Select(c => c.index));
            Assert.Equal(2, p.getSuitCount(4));
        }

        [Fact]
        public void ComputerFollowsSuitWithTheLeastCardThatBeatsTheTable()
        {
            GamePlay game = new GameObject("Rules").AddComponent<GamePlay>();
            CardsLogic.selectedRung = 4;
            Player p = Hand(2, 5, 9, 20, 30);
            p.suitCardCalculator();
            // Club 5 (index 4) was led: the seat holds clubs 3, 6 and 10 and plays club 6, which beats it.
            int index = game.turn1Handler(p, new Card(1, 5, true, 4), new Card(1, 5, true, 4));
            Assert.Equal(5, p.cards[index].index);
            Assert.True(p.isPlayerSenior);
        }

        [Fact]
        public void ComputerWithoutTheLedSuitThatIsTheRungThrowsItsSmallestOtherCard()
        {
            GamePlay game = new GameObject("Rules").AddComponent<GamePlay>();
            CardsLogic.selectedRung = 1;
            Player p = Hand(20, 16, 30, 45);
            p.cards = p.InsertionSorting(p.cards, 4);
            p.suitCardCalculator();
            int index = game.turn1Handler(p, new Card(1, 12, true, 11), new Card(1, 12, true, 11));
            Assert.NotEqual(1, p.cards[index].suit);
            Assert.False(p.isPlayerSenior);
        }

        [Fact]
        public void ComputerWithoutTheLedSuitKeepsARungHandWithAHighCardAndThrowsItsSmallestOtherCard()
        {
            GamePlay game = new GameObject("Rules").AddComponent<GamePlay>();
            CardsLogic.selectedRung = 1;
            // Five clubs with the queen, then two clubs with the queen; a diamond 2 beside them. Heart 5 was led.
            foreach (Player p in new[] { Hand(0, 1, 2, 3, 11, 13), Hand(0, 11, 13) })
            {
                p.suitCardCalculator();
                int index = game.turn1Handler(p, new Card(3, 5, true, 30), new Card(3, 5, true, 30));
                Assert.Equal(13, p.cards[index].index);
                Assert.False(p.isPlayerSenior);
            }
        }

        [Fact]
        public void ComputerHoldingOnlyTheRungWhilePartnerLeadsStillThrowsACard()
        {
            GamePlay game = new GameObject("Rules").AddComponent<GamePlay>();
            CardsLogic.selectedRung = 3;
            CardsLogic.p4 = new Player("Partner", 4, 2) { isPlayerSenior = true };
            // Club 12 was led and the partner holds the trick; the seat has hearts, the rung, alone.
            game.table_thrown_cards_list.Add(new Card(1, 12, true, 11));
            Player p = Hand(30, 27, 35);
            p.suitCardCalculator();
            int index = game.check_partner_senior(p);
            Assert.Equal(27, p.cards[index].index);
        }

        [Fact]
        public void ComputerShortestSuitIsTheShortestOtherThanTheRung()
        {
            GamePlay game = new GameObject("Rules").AddComponent<GamePlay>();
            FlipAnimation.isMultiPlayer = false;
            CardsLogic.selectedRung = 2;
            CardsLogicNetwork.selectedRung = 1; // an earlier networked game's rung
            // One diamond (the rung), two clubs, three hearts, four spades.
            Player p = Hand(13, 0, 1, 26, 27, 28, 39, 40, 41, 42);
            p.suitCardCalculator();
            Assert.Equal(1, game.getMinimumCountSuit(p));
        }

        [Fact]
        public void AverageCardIsTheMiddleOfTheChosenSuit()
        {
            GamePlay game = new GameObject("Rules").AddComponent<GamePlay>();
            Player p = Hand(0, 1, 2, 13, 14, 15, 16, 17);
            p.suitCardCalculator();
            // Five diamonds after three clubs: the third diamond, at hand position 3 + 3 - 1.
            Assert.Equal(5, game.getAverageNoCard(p, 2));
            Assert.Equal(1, game.getAverageNoCard(p, 1));
        }
    }
}
