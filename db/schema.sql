create table Region (NameRegion nvarchar(100));
create table RecipientMessage (RecipientMessage nvarchar(100));
