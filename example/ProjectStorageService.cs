/*
 * Keeps each visited project by its ProjectID and stores its dates, creator and creating tool as
 * attributes of one ProjectMetadata element. VisitForUpdate loads that file when it exists and
 * SaveProject writes it, so a project must be visited before it can be saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using PowerSuite.ApplicationBase.Interface.Services;

namespace ExampleHost
{
    /// <summary>
    /// Keeps a project's metadata in a file beside the project folder, named after the folder
    /// with ".metadata.xml" appended.
    /// </summary>
    public class ProjectStorageService : IProjectStorageService, IDBAdapter
    {
        /// <summary>
        /// Filled by both visit methods; a later visit with the same ProjectID replaces the entry.
        /// </summary>
        private readonly Dictionary<string, IProject> projects = new Dictionary<string, IProject>();

        public void VisitToUpdate(IProject project)
        {
            projects[project.ProjectInternal.ProjectID] = project;
        }

        public void VisitForUpdate(IProject project)
        {
            projects[project.ProjectInternal.ProjectID] = project;
            string path = MetadataPath(project.Name);
            // With no metadata file, the project's values stay as they are.
            if (!File.Exists(path))
            {
                return;
            }
            XmlDocument document = new XmlDocument();
            document.Load(path);
            XmlElement metadata = document.DocumentElement;
            project.Created = ReadDate(metadata, "Created");
            project.Creator = metadata.GetAttribute("Creator");
            project.CreatedTool = metadata.GetAttribute("CreatedTool");
            project.ModifiedDate = ReadDate(metadata, "ModifiedDate");
            project.AccessedDate = ReadDate(metadata, "AccessedDate");
        }

        public void SaveProject(string projectId)
        {
            // The indexer throws KeyNotFoundException for an id that neither visit method has
            // recorded.
            IProject project = projects[projectId];
            XmlDocument document = new XmlDocument();
            XmlElement metadata = document.CreateElement("ProjectMetadata");
            document.AppendChild(metadata);
            WriteDate(metadata, "Created", project.Created);
            metadata.SetAttribute("Creator", project.Creator);
            metadata.SetAttribute("CreatedTool", project.CreatedTool);
            WriteDate(metadata, "ModifiedDate", project.ModifiedDate);
            WriteDate(metadata, "AccessedDate", project.AccessedDate);
            // Overwrites any earlier metadata file at that path.
            document.Save(MetadataPath(project.Name));
        }

        /// <summary>
        /// Copies the saved project folder and its metadata to the new path.
        /// </summary>
        public void SaveProjectAs(string projectId, string newName)
        {
            // Saving first makes the copied metadata match the project's current values.
            SaveProject(projectId);
            string source = projects[projectId].Name;
            Directory.CreateDirectory(newName);
            // Copies the files that sit directly in the source folder, overwriting files of the
            // same name at the target.
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(newName, Path.GetFileName(file)), true);
            }
            File.Copy(MetadataPath(source), MetadataPath(newName), true);
        }

        private static string MetadataPath(string projectPath)
        {
            // Trailing slashes are cut so the file sits beside the folder: Projects/Plant/ gives
            // Projects/Plant.metadata.xml.
            return projectPath.TrimEnd('\\', '/') + ".metadata.xml";
        }

        private static DateTime ReadDate(XmlElement metadata, string name)
        {
            // Round-trip mode keeps the DateTimeKind that WriteDate wrote, so a UTC value comes
            // back as UTC.
            return XmlConvert.ToDateTime(metadata.GetAttribute(name), XmlDateTimeSerializationMode.RoundtripKind);
        }

        private static void WriteDate(XmlElement metadata, string name, DateTime value)
        {
            metadata.SetAttribute(name, XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind));
        }
    }
}
