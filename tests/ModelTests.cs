/*
 * Checks the game model without any form: a new game saved and loaded through BinaryMapper,
 * walking and reshaping an order tree, Status arithmetic and levelling up, map size bounds, and
 * Clone with Assign. Tests that need files use a GameFolder for a temporary Folders location. The
 * others build model objects directly.
 */
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Xunit;
using Zalletix.DataMapping.Binary;
using Zalletix.Model;
using Zalletix.Model.Casts;
using Zalletix.Model.Enums;
using Zalletix.Model.Maps;
using Zalletix.Model.Processable.Orders;

namespace Zalletix.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ANewGameIsSavedAndLoadedWhole()
        {
            using (GameFolder folder = new GameFolder())
            {
                // Without the default materials, only an empty splash image file is supplied, and
                // the loaded game still gets a SplashImage.
                Directory.CreateDirectory(Folders.GetMaterialFolder(MaterialTypes.SystemImage));
                File.WriteAllBytes(Folders.GetMaterialFolder(MaterialTypes.SystemImage) + "Splash.bmp", new byte[0]);
                EditingModelFactory factory = new EditingModelFactory("Test");
                Game game = factory.CurrentGame;
                factory.CreateCharacter().Name = "Second";
                string file = folder.Path + "/Game.dat";

                // A new BinaryMapper saves and another loads, so no state is shared between them.
                new BinaryMapper().SaveGame(file, game);
                Game loaded = new BinaryMapper().LoadGame(file);

                Assert.Equal("Test", loaded.Name);
                Assert.Single(loaded.Maps);
                Assert.Equal(5, loaded.MapchipSets.Count);
                // Characters keep their order and names through the round trip.
                Assert.Equal(new[] { game.Characters[0].Name, "Second" }, loaded.Characters.ConvertAll(c => c.Name));
                Assert.Same(loaded.Maps[0], loaded.StartMap);
                Assert.Equal(3, loaded.StartMap.Layers.Count);
                // The start party's first member is the same object as the first character, so
                // shared references survive loading.
                Assert.Same(loaded.Characters[0], loaded.StartParty.Member[0]);
                Assert.NotNull(loaded.SplashImage);
                Assert.Equal(5, loaded.StartMap.GetTileFiles().Count);

                // A game being played is saved and loaded with the events of its map.
                folder.WithMaterials();
                game = new EditingModelFactory("Play").CurrentGame;
                game.StartMap.Layers[1].Events.Add(new Zalletix.Model.Events.Event(3));
                new BinaryMapper().SavePlaying(file, new Zalletix.Model.Engine.PlayingGame(game));
                // The event added to layer 1 of the start map comes back in the loaded playing
                // game's current map.
                Assert.Single(new BinaryMapper().LoadPlaying(file).CurrentParty.CurrentLocation.GameMap.Layers[1].Events);

                // A file that holds an object of a type other than the game's is refused.
                factory.CreateItem().UseEffects.Add(new System.Text.StringBuilder("effect"));
                new BinaryMapper().SaveGame(file, factory.CurrentGame);
                Assert.Throws<SerializationException>(() => new BinaryMapper().LoadGame(file));
            }
        }

        [Fact]
        public void TheOrderTreeWalksInEventOrderThroughAYesNoBranch()
        {
            using (new GameFolder())
            {
                EditingModelFactory factory = new EditingModelFactory("Test");
                Order top = factory.CreateOrder(typeof(TopLevelOrder));
                Order first = factory.CreateOrder(typeof(TextWindowOrder));
                Order yesNo = factory.CreateOrder(typeof(YesNoWindowOrder));
                Order last = factory.CreateOrder(typeof(GameCloseOrder));
                top.AddChild(first);
                top.AddChild(yesNo);
                top.AddChild(last);
                // Adding the yes/no order gave it Yes and No children, with No following Yes on
                // the same level.
                Order yes = yesNo.GetFirstChild();
                Order no = yes.GetNextOnSameLevel();
                Order inYes = factory.CreateOrder(typeof(SwitchOnOrder));
                yes.AddChild(inYes);

                Assert.IsType<YesOrder>(yes);
                Assert.IsType<NoOrder>(no);
                // GetNext goes depth first: from the top order to its first child.
                Assert.Same(first, top.GetNext());
                Assert.Same(yesNo, first.GetNext());
                // From the last order inside the Yes branch, GetNext leads back to the Yes order.
                Assert.Same(yes, inYes.GetNext());
                Assert.Same(yesNo, yes.Parent);
                Assert.Same(last, yesNo.GetNextOnSameLevel());
                // The last top-level order has nothing after it.
                Assert.Null(last.GetNext());
                Assert.True(top.IsComposite());
                // The top order counts as composite, and the yes/no order does not.
                Assert.False(yesNo.IsComposite());
                // An order whose character is not chosen yet describes itself as nothing.
                Assert.Equal("", ((Order)factory.CreateOrder(typeof(RemoveCharacterOrder))).GetDescription());

                top.RemoveChild(first);
                // After the removal the children are yesNo and last, so inserting at index 2 puts
                // first at the end.
                top.InsertChild(2, first);
                Assert.Same(first, last.GetNextOnSameLevel());
                Assert.Null(first.GetNext());
            }
        }

        [Fact]
        public void StatusArithmeticKeepsHPAndMaxHPOne()
        {
            Status status = new Status(10, 5, 1, 2, 3, 4);
            // Setting HP to 30, above MaxHP 10, raises MaxHP to 30.
            status.HP = 30;
            Assert.Equal(30, status.MaxHP);
            // The doubled ones add 2 to each value: MaxHP 30 becomes 32 and MP 5 becomes 7. The
            // operands are left unchanged, as HP 30 shows.
            Status sum = status + new Status(1, 1, 1, 1, 1, 1) * 2;
            Assert.Equal(32, sum.MaxHP);
            Assert.Equal(7, sum.MP);
            Assert.Equal(6, sum.Speed);
            Assert.Equal(30, status.HP);

            // A level up raises the level and adds the growth once a level.
            Character chara = new Character(1) { Level = 3, FaceImage = new Zalletix.Model.Materials.Material(MaterialTypes.FaceImage, "face.bmp") };
            Zalletix.Model.Engine.GameCharacter played = new Zalletix.Model.Engine.GameCharacter(-1, chara);
            // Two levels from level 3 give level 5. Strength gains 4 in all and ends at 14.
            Zalletix.API.Interfaces.Model.ILevelupResult result = played.LevelUp(2);
            Assert.Equal(5, played.LV);
            Assert.Equal(14, played.Status.Strength);
            Assert.Equal(4, result.UpStatus.Strength);
        }

        [Fact]
        public void MapBoundsAreKept()
        {
            Map map = new Map(1, 32, 32, new System.Collections.Generic.List<MapchipSet>());
            // Out-of-range sizes are clamped: 2000 falls to MaxMapsize and 3 rises to MinMapsize.
            map.Width = 2000;
            map.Height = 3;
            Assert.Equal(Map.MaxMapsize, map.Width);
            Assert.Equal(Map.MinMapsize, map.Height);
            Assert.True(map.Contains(new Point(31, 15)));
            Assert.False(map.Contains(new Point(-1, 0)));
            // Row 15 is inside and row 16 is not, and negative coordinates are outside.
            Assert.False(map.Contains(new Point(0, 16)));

            Maplayer layer = new Maplayer(2, 1, 1024, 16);
            map.Layers.Add(layer);
            layer.Events.Add(new Zalletix.Model.Events.Event(3) { Position = new Point(5, 5) });
            layer.Events.Add(new Zalletix.Model.Events.Event(4) { Position = new Point(93, 5) });
            // Narrowing to 64 columns and calling UpdateSize drops the event at x 93, which now
            // lies outside, and keeps the one at (5, 5).
            map.Width = 64;
            map.UpdateSize();
            Assert.Equal(new Point(5, 5), Assert.Single(layer.Events).Position);
        }

        [Fact]
        public void AssignCopiesValuesButKeepsOwnLists()
        {
            Item item = new Item(1, new Status(), new Status());
            Item edited = (Item)item.Clone();
            edited.Name = "Potion";
            edited.Price = 300;
            // The effect is added to the original after cloning, so the clone has none.
            item.UseEffects.Add(new TextWindowOrder(2));
            // Assign takes the name and price from the edited copy, but the item keeps its own
            // effects list.
            item.Assign(edited);
            Assert.Equal("Potion", item.Name);
            Assert.Equal(300, item.Price);
            Assert.Single(item.UseEffects);

            MapchipSet set = new MapchipSet(3);
            MapchipSet copy = (MapchipSet)set.Clone();
            copy[1, 2].Encount = 5;
            Assert.NotEqual(5, set[1, 2].Encount);
            set.Assign(copy);
            Assert.Equal(5, set[1, 2].Encount);
            // Assign copies the chip's values into the set's own chip object instead of sharing
            // the copy's.
            Assert.NotSame(copy[1, 2], set[1, 2]);
        }
    }
}
