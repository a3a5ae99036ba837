-- Reference data and the three users (one per access level). No claimants.
INSERT INTO [dbo].[VILLAGES] ([Name]) VALUES ('Durba'), ('Kokiza'), ('Mege'), ('Gorumbwa')
GO
INSERT INTO [dbo].[INTERVIEWERS] ([Name]) VALUES ('Jean Ngoy'), ('Marie Kabila'), ('Paul Dhedonga')
GO
INSERT INTO [dbo].[FIELDSOWNERSHIPS] ([Title]) VALUES ('Owner'), ('Tenant'), ('Customary'), ('Borrowed')
GO
INSERT INTO [dbo].[PROJECTS] ([Name]) VALUES ('Open pit'), ('Tailings dam'), ('Haul road')
GO
INSERT INTO [dbo].[CROPS] ([Name], [Rate]) VALUES
    ('Cassava', 1200), ('Maize', 900), ('Beans', 1100), ('Groundnuts', 1000), ('Rice', 1300)
GO
INSERT INTO [dbo].[TREES] ([Name], [Rate]) VALUES
    ('Mango', 45000), ('Avocado', 40000), ('Orange', 35000), ('Palm', 50000), ('Banana', 8000)
GO
-- Passwords: clerk2026, officer2026, admin2026 (SHA-256, lowercase hex).
INSERT INTO [dbo].[SECURITY] ([Username], [Password], [AccessLevel]) VALUES
    ('clerk', 'efa3a17eb606a80efb6da0830f52bb8f1b49d6e5de25eda2bbaf67692f0e219b', 1),
    ('officer', '972b4d9a5c6f0961d1ca2a62f029469a9155473fb9bce8dfdbfb16960461e0e9', 2),
    ('admin', '6051fc84a7a0d74c225fb18a496b09952da5642e60723ecae543298edd7d82d6', 3)
GO
