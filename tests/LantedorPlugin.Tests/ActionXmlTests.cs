/*
 * Checks that video actions read back from their own XML through VideoActionBase.CreateFromXML. A
 * clip action keeps its time and its pre- and post-event spans, and a preset action keeps its id.
 * An unknown action type or a preset below zero gives null rather than an action.
 */
using System;
using System.Xml.Linq;
using LantedorPlugin.Actions;
using Xunit;

namespace LantedorPlugin.Tests
{
    public class ActionXmlTests
    {
        [Fact]
        public void ActionsReadBackFromTheirXml()
        {
            var time = new DateTime(2024, 1, 1, 8, 30, 0, DateTimeKind.Utc);
            var clip = (DisplayVideoClipAction)VideoActionBase.CreateFromXML(new DisplayVideoClipAction(time, 10, 20).ToXml().ToString());
            Assert.Equal(time, clip.RetrievalTime);
            Assert.Equal(new[] { 10, 20 }, new[] { clip.PreEvent, clip.PostEvent });

            var preset = (GotoPresetAction)VideoActionBase.CreateFromXML(GotoPresetAction.GeneratePresetActionXml(5));
            Assert.Equal(5, preset.PresetId);
        }

        [Fact]
        public void AnUnknownActionTypeOrANegativePresetGivesNoAction()
        {
            Assert.Null(VideoActionBase.CreateFromXML(XDocument.Parse("<action><actiontype>9</actiontype></action>")));
            Assert.Null(VideoActionBase.CreateFromXML(GotoPresetAction.GeneratePresetActionXml(-2)));
        }
    }
}
