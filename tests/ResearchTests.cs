/*
 * xUnit tests check that a project reports dirty while any research is dirty, and that a research
 * clone copies its cases, custom information, columns and id counter.
 */
using System;
using Core.Model.Hierarchy;
using Xunit;

namespace RAE.Tests
{
    public class ResearchTests
    {
        [Fact]
        public void AProjectIsDirtyWhileAnyResearchIs()
        {
            var project = Project.CreateProject();
            Assert.False(project.IsDirty);
            project.Researches.Add(Research.CreateResearch());
            project.Researches.Add(Research.CreateResearch());
            // Clears any dirty state the two additions may have set, so the later assertion hinges
            // only on the research's flag.
            project.IsDirty = false;
            Assert.False(project.IsDirty);

            project.Researches[1].IsDirty = true;

            Assert.True(project.IsDirty);
        }

        [Fact]
        public void ACloneKeepsTheCasesInformationAndNextId()
        {
            var research = ProjectsTests.CreateResearch();
            research.CustomInformation.Add(Tuple.Create("Team", "Blue"));
            Assert.Equal(1, research.GenerateNextId());

            var clone = research.Clone();

            Assert.Equal(research.Cases, clone.Cases);
            Assert.Equal(research.CustomInformation, clone.CustomInformation);
            Assert.Equal(research.Columns, clone.Columns);
            // Both return 2 after the single earlier call returned 1, so the clone holds its own
            // copy of the counter.
            Assert.Equal(2, clone.GenerateNextId());
            Assert.Equal(2, research.GenerateNextId());
        }
    }
}
