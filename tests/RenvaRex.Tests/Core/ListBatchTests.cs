/*
 * Tests for batched list changes that build a change set on an FAObservableCollection, apply it,
 * and check the list's final contents. A BatchRecorder attached before the batch logs every
 * Start/End notice and collection action. It also replays each collection notice onto a private
 * copy of the list. When that copy equals the real list, the notices carry correct indices and
 * items as well as the right end state. Cases cover removing an item that is not in the list,
 * sections, cancellation, duplicate change notices and ListChanger over an existing list.
 */
using System.Collections.Specialized;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;

namespace RenvaRex.Tests.Core;

/// <summary>
/// Batched list changes (Lists/Collections): a batch is applied between a Start and an End notice,
/// and the collection notices in between lead a listener from the old list to the new one.
/// </summary>
public class ListBatchTests
{
    [Fact]
    public async Task Batch_of_replaces_removes_adds_and_moves_is_told_between_start_and_end_as_notices_that_lead_to_the_final_list()
    {
        // The recorder is built before BatchUpdate so its copy holds the list as it was before the
        // batch.
        var list = new FAObservableCollection<string>(["a", "b", "c", "d", "e"]);
        var recorder = new BatchRecorder<string>(list);

        var changes = list.BatchUpdate();
        changes.Replace(ListPosition<string>.ItemPos("d"), "D");
        changes.Remove(ListPosition<string>.ItemPos("b"));
        // An item that is not in the list is removed without error and changes nothing: the
        // expected list shows only the other steps.
        changes.Remove(ListPosition<string>.ItemPos("not there"));
        changes.Add("x");
        changes.InsertTop("y");
        // Traced: after the earlier steps the list is y,a,c,D,e,x and e is at index 4; taking a
        // out and putting it at index 4 gives y,c,D,e,a,x.
        changes.Move(ListPosition<string>.ItemPos("a"), ListPosition<string>.ItemPos("e"));
        await changes.ApplyAsync(CancellationToken.None);

        string[] expected = ["y", "c", "D", "e", "a", "x"];
        Assert.Equal(expected, list);
        // Replaying the notices on the recorder's copy must give the same list, so every notice
        // had the right index and items.
        Assert.Equal(expected, recorder.Replayed);
        Assert.Equal("Start", recorder.Events[0]);
        Assert.Equal("End", recorder.Events[^1]);
        // A Reset would also let the copy match, because the copy is refilled from the list, so it
        // is ruled out here.
        Assert.DoesNotContain("Reset", recorder.Events);
    }

    [Fact]
    public async Task Items_inserted_after_the_last_match_land_after_it_and_before_the_rest()
    {
        var list = new FAObservableCollection<string>(["selected", "s1", "s2", "available", "a1"]);
        var recorder = new BatchRecorder<string>(list);

        // selected, s1 and s2 all match the predicate, and available does not; the last match, s2,
        // is at index 2, so s3 goes to index 3.
        await list.InsertAfterLastAsync(i => i.StartsWith("s"), ["s3"], CancellationToken.None);

        Assert.Equal(["selected", "s1", "s2", "s3", "available", "a1"], list);
        Assert.Equal(list, recorder.Replayed);
    }

    [Fact]
    public async Task Switch_keeps_matching_rows_replaces_changed_ones_and_adds_and_removes_the_rest()
    {
        var one = new Row("1", "one");
        var two = new Row("2", "two");
        var three = new Row("3", "three");
        var list = new FAObservableCollection<Row>([one, two, three]);
        var recorder = new BatchRecorder<Row>(list);
        var threeChanged = new Row("3", "three, edited");
        var four = new Row("4", "four");

        // The new list holds a fresh row 1 equal to the old one, a changed row 3 and a new row 4;
        // row 2 is left out.
        await list.SwitchToAsync(new List<Row> { threeChanged, new Row("1", "one"), four }, CancellationToken.None);

        Assert.Equal(["3", "1", "4"], list.Select(r => r.Id));
        // Row 1 compares equal, so the original instance stays in the list rather than the new
        // copy.
        Assert.Same(one, list[1]);
        // Row 3's text differs, so Equals is false and the edited instance replaces the old one.
        Assert.Same(threeChanged, list[0]);
        Assert.Equal(list, recorder.Replayed);
        Assert.Equal("Start", recorder.Events[0]);
        Assert.Equal("End", recorder.Events[^1]);
        Assert.DoesNotContain("Reset", recorder.Events);
    }

    [Fact]
    public async Task Changes_to_a_section_land_inside_that_section()
    {
        var list = new FAObservableCollection<string>(["a", "b"]);
        var header = list.CreateTopSection();
        var footer = list.CreateBottomSection();
        var recorder = new BatchRecorder<string>(list);

        // Header items go to the top section: h1,h2,a,b.
        await list.BatchUpdate(header).Add(["h1", "h2"]).ApplyAsync();
        await list.BatchUpdate(footer).Add("f").ApplyAsync();
        // With no section given, c goes after b but before the footer's f.
        await list.BatchUpdate().Add("c").ApplyAsync();
        // Top() inside the header means the header's first item, h1, leaving h2,a,b,c,f.
        await list.BatchUpdates().WithSection(header, b => b.Remove(ListPosition<string>.Top())).ApplyAsync();

        Assert.Equal(["h2", "a", "b", "c", "f"], list);
        Assert.Equal(list, recorder.Replayed);
    }

    [Fact]
    public async Task Batch_cancelled_before_it_starts_changes_nothing_and_tells_nothing()
    {
        var list = new FAObservableCollection<string>(["a"]);
        var recorder = new BatchRecorder<string>(list);

        // The token is already cancelled, so neither Clear nor Add runs.
        await list.BatchUpdate().Clear().Add("b").ApplyAsync(new CancellationToken(true));

        Assert.Equal(["a"], list);
        // Not even Start is sent: the batch stops before any notice goes out.
        Assert.Empty(recorder.Events);
    }

    [Fact]
    public async Task Changer_over_a_list_removes_every_queued_item_and_tells_a_change_at_the_place_the_item_moved_to()
    {
        var list = new FAObservableCollection<string>(["a", "x", "b", "x", "c", "d"]);
        var recorder = new BatchRecorder<string>(list);

        // ListChanger queues changes against an existing list rather than one created through
        // BatchUpdate.
        var changes = new ListChanger<string>(list);
        changes.Remove(ListPosition<string>.ItemPos("d"));
        changes.RemoveAll(ListPosition<string>.ItemPos("x"));
        // After the removals c moves from index 4 to index 2, so a Replace notice that still used
        // index 4 would write past the end of the three-item replayed copy.
        changes.ItemReplaced(ListPosition<string>.ItemPos("c"));
        await changes.ApplyAsync(CancellationToken.None);

        Assert.Equal(["a", "b", "c"], list);
        Assert.Equal(list, recorder.Replayed);
        Assert.Contains("Replace", recorder.Events);
    }

    [Fact]
    public async Task A_row_told_changed_twice_in_one_batch_is_told_once_and_no_other_row_with_it()
    {
        var list = new FAObservableCollection<string>(["a", "b"]);
        var recorder = new BatchRecorder<string>(list);

        var changes = list.BatchUpdate();
        changes.ItemReplaced(ListPosition<string>.ItemPos("b"));
        changes.ItemReplaced(ListPosition<string>.ItemPos("b"));
        await changes.ApplyAsync(CancellationToken.None);

        // The exact sequence proves a single Replace for b and no notice for a.
        Assert.Equal(["Start", "Replace", "End"], recorder.Events);
    }

    /// <summary>A list row with an id; rows with the same id are the same row.</summary>
    public sealed class Row(string id, string text) : IId, IListItemEqual
    {
        public string Id { get; set; } = id;
        public string Text { get; } = text;
        /// <summary>
        /// Equality needs both Id and Text, so an edited row with the same id is not equal to the
        /// old one.
        /// </summary>
        public override bool Equals(object obj) => obj is Row other && other.Id == Id && other.Text == Text;
        /// <summary>
        /// The hash uses the same two fields as Equals, keeping the two consistent.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Id, Text);
    }

    /// <summary>
    /// Records what a list tells its listeners during a batch ("Start", "Add", "Remove", "Replace",
    /// "Move", "Reset", "End") and replays every collection notice on its own copy of the list, so a
    /// test can check that the notices lead to the list's final contents.
    /// </summary>
    private sealed class BatchRecorder<T>
    {
        public List<string> Events { get; } = new();

        public List<T> Replayed { get; }

        public BatchRecorder(FAObservableCollection<T> list)
        {
            // The copy is taken once at construction; notices sent before the recorder exists are
            // not replayed.
            Replayed = list.ToList();
            // Batch Start/End notices come from a separate event and are logged by their state
            // name.
            list.OnBatchUpdate += (_, e) => Events.Add(e.State.ToString());
            list.CollectionChanged += (_, e) =>
            {
                Events.Add(e.Action.ToString());
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // Added items are inserted at the notice's start index, in their given
                        // order.
                        Replayed.InsertRange(e.NewStartingIndex, e.NewItems!.Cast<T>());
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        Replayed.RemoveRange(e.OldStartingIndex, e.OldItems!.Count);
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        for (int i = 0; i < e.NewItems!.Count; i++)
                            Replayed[e.NewStartingIndex + i] = (T)e.NewItems[i]!;
                        break;
                    case NotifyCollectionChangedAction.Move:
                        // Only the single item at OldStartingIndex is moved, so a multi-item Move
                        // would not replay correctly.
                        var moved = Replayed[e.OldStartingIndex];
                        Replayed.RemoveAt(e.OldStartingIndex);
                        Replayed.Insert(e.NewStartingIndex, moved);
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        Replayed.Clear();
                        // On Reset the copy is refilled from the list as it stands when the
                        // handler runs.
                        Replayed.AddRange(list);
                        break;
                }
            };
        }
    }
}
