create table Region (NameRegion nvarchar(100) not null);
create table RecipientMessage (RecipientMessage nvarchar(100) not null);
